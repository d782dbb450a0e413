using UnityEngine;
using System.Collections.Generic;

// Catálogo dos tipos de peça com seus pontos de snap, nas coordenadas locais de uma peça de tamanho 1
// (o SnapLego multiplica pela escala da peça): machos em cima apontando para cima, fêmeas embaixo apontando para baixo
public static class ParametrosLego {

	public enum TipoLego { Lego1x1, Lego2x2 };

	public class PecaLego {
		public TipoLego tipoPeca;
		public List<Vector3> lPos = new List<Vector3>();
		public List<Vector3> lDir = new List<Vector3>();
		public List<SnapLego.Conexao> lCon = new List<SnapLego.Conexao>();

		public PecaLego(TipoLego tipo, int pinos) {
			tipoPeca = tipo;
			for (int i = 0; i < pinos; i++) {
				for (int j = 0; j < pinos; j++) {
					float x = (i + 0.5f) / pinos - 0.5f, z = (j + 0.5f) / pinos - 0.5f;
					lPos.Add(new Vector3(x, 0.5f, z)); lDir.Add(Vector3.up); lCon.Add(SnapLego.Conexao.Macho);
					lPos.Add(new Vector3(x, -0.5f, z)); lDir.Add(new Vector3(0, -1, 0)); lCon.Add(SnapLego.Conexao.Femea);
				}
			}
		}
	}

	public static List<PecaLego> lPecaLego = new List<PecaLego> {
		new PecaLego(TipoLego.Lego1x1, 1),
		new PecaLego(TipoLego.Lego2x2, 2)
	};
}
