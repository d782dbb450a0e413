// SnapLego: Um script que implementa conexão modular
// baseado na distância e na associação de conectores
//
// Condições:
// a) deve existir componente no gameObject alvo com a lista de conectores
// b) os conectores devem estar com mesma orientação e a uma distância
//

using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class SnapLego : MonoBehaviour {

	public enum Conexao { Macho, Femea };
	
	[Serializable]
	public struct Snap {
		public Conexao c;
		public Vector3 p;
		public Vector3 d;
	};

	public float radius;
	
	private List <Snap> lSnaps;
	private List <SnapLego> lObjetos;

	public bool Ativado;
	public bool AtivadoAnterior;
	public float distancia = 0.0f;

	private Snap snap1;
	private Snap snap2;
	private Quaternion snapQ;

	private Snap snap1Local;

	const float distanciaMax = 0.01f;
	public bool encontrouSnap;

	public GameObject modelo;
	private GameObject fantasma;

	public ParametrosLego.TipoLego tipoPeca;

	//código novo
	//acesso objeto ativo - segurando objeto
	public GameObject goAtivo;
	public RaycastCamera raycastCamera;
	void Start () {
		//código novo
		//busca se tem camera no cenário
		raycastCamera = GameObject.Find("Raycast").GetComponent<RaycastCamera>();
		if(raycastCamera == null){
			Debug.LogError("Objeto com raycastCamer nao encontrado");
		}

		// The list is built once, so pieces created after Start are never snap targets.
		lObjetos = new List<SnapLego>(FindObjectsOfType<SnapLego>());


		//remove o próprio objeto da lista
		int indice = lObjetos.FindIndex(r => r.name == this.name);
		lObjetos.RemoveAt(indice);

		//seta pontos de snap

		//lista com todos os tipos de lego
		//exemplo - id, localizacao, tipo, etc.

		//cada peça possui uma lista com vários pontos de snap
		//lPos - posição que se localiza para fazer o snap (ponto de colisão)
		//lDir - direção que o player tem que estar, tolerancia
		//lCon - tipo de conexao - macho femea

		//cria estrutura de snap para cada objeto de acordo com o tipo e parâmetros
		ParametrosLego.PecaLego l = ParametrosLego.lPecaLego.Find (r => r.tipoPeca == tipoPeca);

		//lista de snap
		lSnaps = new List<Snap>();
		for (int i = 0; i < l.lPos.Count; i++) {
			Snap s = new Snap();
			Vector3 myscale = transform.localScale; //vetor que indica a escala - altura, largura e profundidade
			// Offsets are scaled here because transform.position + rotation * p ignores scale.
			// E.g. lPos (0.5,1,0) with scale (2,1,1) gives (1,1,0).
			s.p = new Vector3(l.lPos[i].x * myscale.x, l.lPos[i].y * myscale.y, l.lPos[i].z * myscale.z);
			s.d = new Vector3(l.lDir[i].x * myscale.x, l.lDir[i].y * myscale.y, l.lDir[i].z * myscale.z);
			s.c = l.lCon[i];
			// guarda o snap
			lSnaps.Add(s);
		}

		if (modelo != null){
			fantasma = CriaObjetoFantasma();
		}
		
	}

	//cria objeto fantasma, que vai tentar se ligar
	public GameObject CriaObjetoFantasma(){
		//faz uma cópia do meu gameObject.
		GameObject l = Instantiate(modelo);
		l.transform.SetParent(transform.parent);
		l.name = "(Fantasma)" + this.name;
		//layer que ignora raycast (Ignore Raycast)
		l.layer = 2;
		//cria um material igual ao do gameObject
		l.GetComponent<Renderer>().material = GetComponent<Renderer>().material;
		//mantém a escala
		l.transform.localScale = transform.localScale;

		return l;
	}
	//cada objeto identificar o seu ponto com o outro que estão mais próximos
	void AlgoritmoSnap () {		
		//computa distancia minimas entre os pontos de um e de outro
		distancia = float.MaxValue;
		encontrouSnap = false;
		foreach (Snap s1 in lSnaps) {
			foreach (SnapLego l2 in lObjetos) {
				foreach (Snap s2 in l2.lSnaps) {

					//caso homem e mulher faz a conexão, macho e macho ou femea e femea nao conecta
					if ((s1.c == Conexao.Macho) && (s2.c == Conexao.Femea) || (s1.c == Conexao.Femea) && (s2.c == Conexao.Macho)) {

						Vector3 pos1 = transform.position + (transform.rotation * s1.p);
						Vector3 pos2 = l2.gameObject.transform.position + (l2.gameObject.transform.rotation * s2.p);
						Vector3 dir1 = transform.rotation * s1.d;
						Vector3 dir2 = l2.gameObject.transform.rotation * s2.d;
						
						float dist = Vector3.Distance(pos1, pos2);
						//só liga se a distanica for menor do que a distancia máxima
						if (dist < distancia && dist < distanciaMax) {							
							distancia = dist;
							snap1.p = pos1; snap2.p = pos2;
							snap1.d = dir1; snap2.d = dir2;
							// The piece takes the other piece's full rotation; the match checks
							// only connector type and distance, so the stored directions never
							// decide it.
							snapQ = l2.gameObject.transform.rotation;
							snap1Local = s1;
							encontrouSnap = true;				
						}
					}
					
				}
			}
		}
	}

    //Atualiza a posição e orientação do objeto tendo o ponto snap1 como pivot
    void AtualizaPosicaoOrientacaoObjeto(GameObject obj) {
        Vector3 pr;

        // Rotate first: the pivot offset below has to be computed with the new rotation, or the
        // piece lands off target.
        obj.transform.rotation = snapQ;

        pr = transform.position + (obj.transform.rotation * snap1Local.p);
        // Shifts the piece so its own snap point lands on snap2.p. E.g. position (0,0,0), rotated
        // offset (1,0,0), snap2.p (3,0,0) gives (2,0,0).
        obj.transform.position = transform.position - (pr - snap2.p);
    }

    void Update () {
		goAtivo = raycastCamera.goAtivo;
		
		//verifica se objeto selecionado é o que estamos clicando.
		//Se está segurando objeto e se o botão do mouse está apertado
		if (goAtivo != null && goAtivo.name == this.name && raycastCamera.estaSegurando()) {
			Ativado = true;
		} else {
			Ativado = false;
		}
		
		//algoritmo snap, conexão pela distancia computada

		
		if (Ativado) {
			AlgoritmoSnap();
			if (encontrouSnap) {
				if (Input.GetKeyDown(KeyCode.K)) {
					transform.rotation = snapQ;
					snap1.p = transform.position + (transform.rotation * snap1Local.p);
					transform.position = transform.position - (snap1.p - snap2.p);
				}

				if (fantasma != null) {
				fantasma.transform.rotation = snapQ;
				fantasma.transform.position = transform.position - (transform.position + (fantasma.transform.rotation * snap1Local.p) - snap2.p);
                // The piece is hidden while the ghost shows the snapped pose.
                GetComponent<Renderer>().enabled = false;
				fantasma.layer = 9;
				}
				Debug.DrawLine(snap1.p, snap2.p);
			} else {
				if ((fantasma != null) && (fantasma.activeSelf == true)) {
					// Back to Ignore Raycast so the hidden ghost never blocks picking.
					fantasma.layer = 2;
				}
				GetComponent<Renderer>().enabled = true;
			}
		} else if ((AtivadoAnterior == true) && (Ativado == false) && (encontrouSnap == true) && (fantasma != null)) {
			transform.position = fantasma.transform.position;
			transform.rotation = fantasma.transform.rotation;
		} else {
			if ((fantasma != null) && (fantasma.activeSelf == true)) {
				fantasma.layer = 2;
			}
			GetComponent<Renderer>().enabled = true;
		}

		// Must run last so the next frame can detect the release.
		AtivadoAnterior = Ativado;
	}

	void OnDrawGizmos() {
		// lSnaps is null before Start, e.g. while editing, and the type test is false on null.
		if ((lSnaps is List<Snap>) && (lSnaps.Count > 0)) {
			foreach (Snap s in lSnaps) {
				if (s.c == Conexao.Macho) { // se é macho desenhe em amarelo
					Gizmos.color = new Color(1.0f, 1.0f, 0.0f, 0.75F);
				} else { // se a fêmea desenhe em magenta
					Gizmos.color = new Color(1.0f, 0.0f, 1.0f, 0.75F);
				}

				// Converte a direção local (relativa ao objeto) para a direção global (relativa ao mundo)
				Gizmos.DrawLine(transform.position + (transform.rotation * s.p), transform.position + (transform.rotation * s.p) + (transform.rotation * s.d));
			}
		}

		if (Ativado && encontrouSnap) {
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(snap1.p, 0.1f * transform.localScale.magnitude);
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(snap2.p, 0.1f * transform.localScale.magnitude);
		}
	}
}
