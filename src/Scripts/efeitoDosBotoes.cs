/*
 * Toggles the scene buttons Colorir, Remover and Duplicar between normal and inverted sprites.
 * TransicaoDeCores first has resetarBotoes put the other two buttons back to normal, then flips
 * the pressed button, so only it can appear inverted. Each access finds the button by its object
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class efeitoDosBotoes : MonoBehaviour {

	public Sprite remover, removerInv;
	public Sprite colorir, colorirInv;
	public Sprite duplicar, duplicarInv;
	void Awake () {
	}

	/// <summary>
	/// Sets the two buttons other than the named one back to their normal sprites; an unknown name
	/// changes nothing.
	/// </summary>
	void resetarBotoes(string botao){
		switch(botao){
		case "Colorir":
			GameObject.Find("Remover").GetComponent<Image>().sprite = remover;
			GameObject.Find("Duplicar").GetComponent<Image>().sprite = duplicar;
			break;
		case "Remover":
			GameObject.Find("Duplicar").GetComponent<Image>().sprite = duplicar;
			GameObject.Find("Colorir").GetComponent<Image>().sprite = colorir;
			break;
		case "Duplicar":
			GameObject.Find("Remover").GetComponent<Image>().sprite = remover;
			GameObject.Find("Colorir").GetComponent<Image>().sprite = colorir;
			break;
		}
	}

	public void TransicaoDeCores(string nomeDoBotao){

		resetarBotoes(nomeDoBotao);
	 	
		 switch(nomeDoBotao){
		 	case "Colorir":
		 		// Comparing with the inverted sprite makes a second press on the same button
		 		// restore its normal look.
		 		if(GameObject.Find("Colorir").GetComponent<Image>().sprite == colorirInv){
		 			GameObject.Find("Colorir").GetComponent<Image>().sprite = colorir;
		 		}
		 		else {
                    GameObject.Find("Colorir").GetComponent<Image>().sprite = colorirInv;
		 		}
		 		break;
		 	case "Remover":
		 		if(GameObject.Find("Remover").GetComponent<Image>().sprite == removerInv){
		 			GameObject.Find("Remover").GetComponent<Image>().sprite = remover;
		 		}
		 		else {
                    GameObject.Find("Remover").GetComponent<Image>().sprite = removerInv;
		 		}
		 		break;
		 	case "Duplicar":
		 		if(GameObject.Find("Duplicar").GetComponent<Image>().sprite == duplicarInv){
		 			GameObject.Find("Duplicar").GetComponent<Image>().sprite = duplicar;
		 		}
		 		else {
                    GameObject.Find("Duplicar").GetComponent<Image>().sprite = duplicarInv;
		 		}
		 		break;
		 }
	}
}
