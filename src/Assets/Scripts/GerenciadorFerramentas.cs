using UnityEngine;
using System;

public class GerenciadorFerramentas : MonoBehaviour {

	public enum Ferramentas { nenhum, colorir, remover, duplicar, mover };
	public Ferramentas ferramentaAtual = Ferramentas.nenhum;

	// Chamado pelos botões Colorir, Remover e Duplicar; apertar de novo a ferramenta escolhida volta para nenhum
	public void SelecionarFerramenta(string nomeDoBotao)
	{
		// Enum.Parse is case-sensitive, so "Colorir" must become "colorir"; unknown names throw
		// ArgumentException.
		Ferramentas f = Enum.Parse<Ferramentas>(nomeDoBotao.ToLower());
		ferramentaAtual = (ferramentaAtual == f) ? Ferramentas.nenhum : f;
	}
}
