using UnityEngine;
using UnityEngine.UI;

// Mostra pela cor da Mira se ela está sobre um objeto que pode ser pego
public class Crosshair : MonoBehaviour {

	RaycastCamera raycastCamera;
	Image imagem;

	void Start () {
		raycastCamera = GameObject.Find("Raycast").GetComponent<RaycastCamera>();
		imagem = GetComponent<Image>();
	}

	void Update () {
		imagem.color = raycastCamera.estaSobreObjeto() ? Color.green : Color.white;
	}
}
