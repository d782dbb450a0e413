using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// One undo/redo record. Which fields matter depends on ferramentaAtual: colorir uses corAntiga,
/// and mover uses xyz and rot. Undo and Redo swap these with the object's current state, so the
/// same record works in both directions.
/// </summary>
public class Operacao  {
  

	GerenciadorFerramentas.Ferramentas ferramentaAtual;
    GameObject objetoModificado;
	
    // Modificação de cor
    string corAntiga;

    // Movimentação
    Vector3 xyz;
    Quaternion rot;

    // Mudança de escala
    Vector3 escala;

    // Mudança de raio
    float raio;

    // Mudança de gravidade
    float gravidade;

    // Mudança no objeto criado como resultado do Shake
   	Atributos atr;

    public void set_Ferramenta(GerenciadorFerramentas.Ferramentas f)
    {
        ferramentaAtual = f;
    }
    public void set_Objeto(GameObject obj)
    {
        objetoModificado = obj;
    }

    public void set_CorAntiga(string m)
    {
        corAntiga = m;
    }

    public void set_PosicaoAntiga(Vector3 _xyz)
    {
        xyz = _xyz;
    }

    public void set_RotacaoAntiga(Quaternion _rot)
    {
        rot = _rot;
    }

    public void set_RaioAntigo(float _raio)
    {
        raio = _raio;
    }

    public void set_GravidadeAntiga(float _gravidade)
    {
        gravidade = _gravidade;
    }

    public void set_Escala(Vector3 _escala)
    {
        escala = _escala;
    }

    public void set_AtributosModificados(Atributos _atr)
    {
        atr = _atr;
    }


    /// <summary>
    /// Sets only the tool and the object. The other fields keep their defaults until their setters
    /// are called.
    /// </summary>
    public void set(GerenciadorFerramentas.Ferramentas f, GameObject obj)
    {
        this.objetoModificado = obj;
        this.ferramentaAtual = f;
    }

    public GerenciadorFerramentas.Ferramentas get_Ferramenta()
    {
        return ferramentaAtual;
    }
    public GameObject get_Objeto()
    {
        return objetoModificado;
    }

    public string get_CorAntiga()
    {
        return corAntiga;
    }

    public Vector3 get_PosicaoAntiga(){
        return xyz;
    }
    public Quaternion get_RotacaoAntiga(){
        return rot;
    }

    public float get_RaioAntigo(){
        return raio;
    }

    public float get_GravidadeAntiga(){
        return gravidade;
    }

    public Vector3 get_Escala(){
        return escala;
    }

    public Atributos get_AtributosModificados(){
        return atr;
    }

}

/// <summary>
/// Picks the object under the camera's forward ray and holds it by parenting it to the camera. It
/// also records color, move, duplicate and remove actions on the undo and redo stacks.
/// </summary>
public class RaycastCamera : MonoBehaviour {

	public Text texto, debugTxt;
	private bool segurandoObjeto, encontrou;
	public GameObject paiCamera, paiMarcador;
	public GameObject goAtivo;
    private GerenciadorFerramentas gerenciadorFerramentas;
    Material cor;
    string nomeDaCorAntiga;
    private string corDaMira;
    private enum EstadosDaMira { Apontando, Colorindo};
    private const int MODO_DE_COR = 0;
    private const int MODO_DE_BALDE = 1;
    private const int DESATIVAR_BOTOES = 0;
    private const int DESATIVAR_SLIDERS = 1;
    
    EstadosDaMira EstadoDaMira;

    GameObject Mira;
    Vector3 posicaoAntiga;
    Quaternion rotacaoAntiga;

    public Button undoBtn, redoBtn;
    private Stack pilhaRedo = new Stack();
    private Stack pilhaUndo = new Stack();

    private float distanciaInicial;
    private Vector3 escalaInicial; 

    /// <summary>
    /// A null record is ignored, so nothing empty is ever pushed.
    /// </summary>
    private void empilhar(Stack p, Operacao op)
    {
        if (op != null)
        {
            p.Push(op);
        }
    }
    /// <summary>
    /// Returns null on an empty stack, so Undo and Redo do nothing when there is no history.
    /// </summary>
    private Operacao desempilhar(Stack p)
    {
        if (p.Count > 0)
            return (Operacao)p.Pop();
        else
            return null;
    }


    // Use this for initialization
    void Start () {
        
        gerenciadorFerramentas = GetComponent<GerenciadorFerramentas>();

        Mira = GameObject.Find("Mira");

    }

    public bool estaSegurando()
    {
        return segurandoObjeto;
    }

    /// <summary>
    /// encontrou is forced false while an object is held, so this is false during a hold.
    /// </summary>
    public bool estaSobreObjeto()
    {
        if (goAtivo != null)
        {
            if (goAtivo.tag == "Pegavel" || goAtivo.tag == "Particula")
                return encontrou;
        }

        return false; 
    }
    
    /// <summary>
    /// Compares the object against the color and pose captured when it was picked up. A record is
    /// pushed only if something changed. Any new record clears the redo stack, because those
    /// entries no longer follow from the current state. paiMarcador comes from btn_PegaObjeto.
    /// </summary>
    public void btn_SoltaBotao()
	{
		if (goAtivo != null) {
			if (goAtivo.tag == "Pegavel" || goAtivo.tag == "Particula") {
				trocaBotoes(DESATIVAR_SLIDERS);
                if (goAtivo.GetComponent<Renderer>().material.name != nomeDaCorAntiga)
                {
                    Operacao op = new Operacao();
                    op.set(GerenciadorFerramentas.Ferramentas.colorir, goAtivo);
                    op.set_CorAntiga(nomeDaCorAntiga);
                    empilhar(pilhaUndo, op);
                    pilhaRedo.Clear();
                }

                // Only position is compared, so a pure rotation pushes no mover record.
                if (posicaoAntiga != goAtivo.transform.position)
                {
                        Operacao op = new Operacao();
                        op.set(GerenciadorFerramentas.Ferramentas.mover, goAtivo);
                        op.set_PosicaoAntiga(posicaoAntiga);
                        op.set_RotacaoAntiga(rotacaoAntiga);
                        empilhar(pilhaUndo, op);
                        pilhaRedo.Clear();
                }
				 
			}
            
			segurandoObjeto = false;
            // worldPositionStays is true, so the object stays where it was released in world
            // space.
            goAtivo.transform.SetParent(paiMarcador.transform, true);

            
        }        
	}

	private void Segurar()
	{
		if (goAtivo.tag == "Pegavel" || goAtivo.tag == "Particula") {
            // The pose is saved before reparenting, so a mover record restores the pose from
            // before the drag.
            posicaoAntiga = goAtivo.transform.position;
            rotacaoAntiga = goAtivo.transform.rotation;
			
			segurandoObjeto = true;

            goAtivo.transform.SetParent (paiCamera.transform);
		}
	}

    // Basicamente identifica quando é um objeto de partícula e não parede, pois usa os mesmos botões, mas seus valores aplicam-se em apenas uma das classes. 
    void trocaBotoes(int modo)
    {
        string inativo = string.Empty, ativo = string.Empty; 
       // Troca value como tag, pois a busca passa a ser por tag e não por tipo de objeto
        if (modo == DESATIVAR_BOTOES)
        {
            inativo = "Botoes";
            ativo = "Sliders";
        }
        else if (modo == DESATIVAR_SLIDERS)
        {
            ativo = "Botoes";
            inativo = "Sliders";
        }

         // FindObjectsOfTypeAll also returns inactive objects. This is needed to find the
         // currently hidden group and activate it.
         GameObject[] interfaceUser = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];

          for(int i = 0; i < interfaceUser.Length; i++)
          {
              if (interfaceUser[i].tag == ativo)
              {
                  interfaceUser[i].SetActive(true);
              }
              if (interfaceUser[i].tag == inativo)
              {
                  interfaceUser[i].SetActive(false);
              }
          }            
    }

    public void alteraRaio()
    {
        ParticleSystem p = goAtivo.GetComponent<ParticleSystem>();
        ParticleSystem.ShapeModule s = p.shape;
        // GameObject.Find only returns active objects, so the "Raio" slider must be active when
        // this runs.
        s.radius = GameObject.Find("Raio").GetComponent<Slider>().value;
       
        Operacao op = new Operacao();
        op.set_AtributosModificados(Atributos.raio);


    }
    public void alteraGravidade()
    {
        ParticleSystem p = goAtivo.GetComponent < ParticleSystem >();
        ParticleSystem.MainModule pm = p.main;
        var curva = pm.gravityModifier;
        // The slider value is negated. For example, a slider value of 2 gives a gravity modifier
        // of -2, which scales Physics.gravity upward, so the particles rise.
        curva.constant = -(GameObject.Find("Gravidade").GetComponent<Slider>().value);
        pm.gravityModifier = curva;
    }

    public void btn_PegaObjeto()
	{
		if (goAtivo != null && !segurandoObjeto) {
            // goAtivo must have a parent. That parent is where the object goes back to on release.
            paiMarcador = goAtivo.transform.parent.gameObject;
            if (goAtivo.tag != "Balde")
            {               //Pode pegar a cor antes da troca
                nomeDaCorAntiga = goAtivo.GetComponent<Renderer>().material.name;
            }
            Operacao op = new Operacao();

            switch (gerenciadorFerramentas.ferramentaAtual)
            {
                case GerenciadorFerramentas.Ferramentas.duplicar:
                    if ((goAtivo.tag == "Pegavel") || (goAtivo.tag == "Particula"))
                    {
                        // Segurar acts on goAtivo, so the original is picked up and the clone is
                        // left at the old pose. The undo record points at the clone.
                        GameObject go = Instantiate(goAtivo);
                        go.transform.position = goAtivo.transform.position;
                        go.transform.rotation = goAtivo.transform.rotation;
                        go.transform.SetParent(paiMarcador.transform, true); /* null irá setar no root */
                        op.set(GerenciadorFerramentas.Ferramentas.duplicar, go);
                        empilhar(pilhaUndo, op);
                        pilhaRedo.Clear();
                        Segurar();
                    }
                    break;

                case GerenciadorFerramentas.Ferramentas.colorir:
                    if (goAtivo.tag == "Balde")
                    {
                        Mira.GetComponent<Crosshair>().enabled = false;
                        
                        // In bucket mode the text after the first space is kept. For example,
                        // "Balde Azul" becomes "Azul". That name is also the Resources path loaded
                        // when painting.
                        corDaMira = formatarString(goAtivo.name, MODO_DE_BALDE);
                         Debug.Log(corDaMira);
                        // A name not listed leaves the crosshair color unchanged, but the state
                        // still becomes Colorindo.
                        switch(corDaMira)
                        {
                             case "Vermelho":
                                 Mira.GetComponent<Image>().color = Color.red;
                                break;
                             case "Laranja":
                                 Mira.GetComponent<Image>().color = new Color(1,0.5f,0);
                                break;
                             case "Amarelo":
                                 Mira.GetComponent<Image>().color = Color.yellow;
                                break;
                             case "Verde":
                                 Mira.GetComponent<Image>().color = Color.green;
                                break;
                             case "Azul":
                                 Mira.GetComponent<Image>().color = Color.blue;
                                break;
                             case "Preto":
                                 Mira.GetComponent<Image>().color = Color.black;
                                break;
                             case "Branco":
                                Mira.GetComponent<Image>().color = Color.white;
                                break;

                        }

                        //Renomeia a estado da mira
                        EstadoDaMira = EstadosDaMira.Colorindo;
                    }
                    else
                    {
                        if (EstadoDaMira == EstadosDaMira.Colorindo)
                        {
                            // EstadoDaMira starts as Apontando, so this is reached only after a
                            // bucket has set corDaMira. A material with that name must exist in a
                            // Resources folder.
                            Material m = (Material)Resources.Load(corDaMira);
                            Debug.Log(corDaMira);

                            Debug.Log("Cena: " + goAtivo.GetComponent<Renderer>().material.name + " Pilha: " + m.name);
                            // For particle objects the material goes to Particulas.m, and the
                            // renderer material is left alone. Because of that, btn_SoltaBotao
                            // sees no color change and pushes no colorir record.
                            if (goAtivo.GetComponent<Particulas>() != null)
                            {
                                goAtivo.GetComponent<Particulas>().m = m;
                            }
                            else
                                goAtivo.GetComponent<Renderer>().material = m;
                        }
                        Segurar();
                    }

                    break;

                case GerenciadorFerramentas.Ferramentas.remover:
                    if ((goAtivo.tag == "Pegavel") || (goAtivo.tag == "Particula"))
                    {
                        op.set(GerenciadorFerramentas.Ferramentas.remover, goAtivo);
                        empilhar(pilhaUndo, op);
                        pilhaRedo.Clear();
						segurandoObjeto = false;
						// The raycast only tests layer 9, so layer 11 takes the object out of
						// picking. The object is not destroyed, so Undo can return it to layer 9.
						goAtivo.layer = 11; 
                    }
                    break;

                case GerenciadorFerramentas.Ferramentas.nenhum:

                    // É possível mover o objeto com a ferramenta nenhum selecionada
                    if (goAtivo.tag == "Pegavel")
                    {
                        EstadoDaMira = EstadosDaMira.Apontando;
                        Segurar();
                    }
                    else if (goAtivo.tag == "Particula")
                    {
                        EstadoDaMira = EstadosDaMira.Apontando;
                        Segurar();
                        trocaBotoes(DESATIVAR_BOTOES);                        
                    }
                    break;
            }

        }
	}

    /// <summary>
    /// MODO_DE_COR keeps the text before the first space, so "Azul (Instance)" becomes "Azul". Any
    /// other mode keeps the text after it. With no space, or a space at index 0, s is returned
    /// unchanged.
    /// </summary>
    string formatarString(string s, int modo)
    {
        int posEspaco = s.IndexOf(" ");

        if (modo == MODO_DE_COR)
        {
            if (posEspaco > 0)
                return s.Remove(posEspaco, s.Length - posEspaco);
            else return s;
        }
        else
        {
            if (posEspaco > 0)
                return s.Remove(0, posEspaco + 1);
            else
                return s;
        }

    }
   

    /// <summary>
    /// Pops the last record, reverses its effect and pushes the same record onto the redo stack.
    /// Records with a tool not listed here are popped and dropped.
    /// </summary>
    public void Undo() // Voltar Passo
    {
        Operacao u = desempilhar(pilhaUndo);
        if (u != null)
        {
            // depois da análise da última operação, ela deve migrar para o redo apenas para poder ser reaproveitada pelo REDO - redundânica justificada
            switch (u.get_Ferramenta())
            {
                case GerenciadorFerramentas.Ferramentas.duplicar:
                    //Assim que duplicar, ficará disponível o Undo
                   
                    // coloco a última operação no redo apenas para que esteja disponível para REDO
                    empilhar(pilhaRedo, u);

                    //Sumo o objeto
                    u.get_Objeto().layer = 11;
                    break;


                case GerenciadorFerramentas.Ferramentas.remover:
                    empilhar(pilhaRedo, u);
                    u.get_Objeto().layer = 9;
                    break;

                case GerenciadorFerramentas.Ferramentas.colorir:
				
                    //Mudar para a cor antiga, necessita mudar a última cor para que Redo tenha a cor correta
                   
                    Material antiga = (Material)Resources.Load(formatarString(u.get_CorAntiga(), MODO_DE_COR));
                    Debug.Log("Cena: " + u.get_Objeto().GetComponent<Renderer>().material.name + " Pilha: " + antiga.name);
                    // The current name is stored only after the old material was loaded. The
                    // record then holds the color that Redo must restore.
                    u.set_CorAntiga(formatarString(u.get_Objeto().GetComponent<Renderer>().material.name, MODO_DE_COR));
                   
                    // Renderizar a cor antiga no objeto em questão
                    u.get_Objeto().GetComponent<Renderer>().material = antiga;

                    // coloco a última operação no redo apenas para que esteja disponível para REDO
                    empilhar(pilhaRedo, u);

                    break;

                // The current pose is swapped into the record, so Redo can reapply it.
                case GerenciadorFerramentas.Ferramentas.mover:
                                
                    // Posição atual antes de chamar o undo
                    Vector3 atual = u.get_Objeto().transform.position;
                    Quaternion rot = u.get_Objeto().transform.rotation;
                   
                    // a última operação na pilha sempre é a que será desempilhada/desfeita 
                    u.get_Objeto().transform.position = u.get_PosicaoAntiga();
                    u.get_Objeto().transform.rotation = u.get_RotacaoAntiga();

                    // Avisa o objeto que aquela ferramenta pode migrar para a pilha de redo
                    u.set_PosicaoAntiga(atual);
                    u.set_RotacaoAntiga(rot);

                    //coloco a última operação no redo apenas para que esteja disponível para REDO
                    empilhar(pilhaRedo, u);

                    break;

            }

            
            // *Nota importante* 
            // Eu não preciso travar o que pode e o que não pode ser enviado para a pilha de redo, 
            // pois sempre que for desfeita, será realizado uma operação contrária, deve estar na pilha de redo para estar disponivel para o Redo, não mais do que isso

            u = null;
        }
    }
    /// <summary>
    /// Mirrors Undo. The colorir and mover branches are identical to Undo's because each record
    /// already holds the swapped state. Duplicar and remover set the opposite layers.
    /// </summary>
    public void Redo() // Avanço
    {
        Operacao r = desempilhar(pilhaRedo);
        if (r != null)
        {
            // depois da análise da última operação, ela deve migrar para o undo apenas para poder ser reaproveitada pelo REDO - redundânica justificada
            switch (r.get_Ferramenta())
            {
                case GerenciadorFerramentas.Ferramentas.duplicar:
                    //Ao refazer a duplicação de Nc objetos, deve-se migrar a última entrada da pilha de operações, que estão empilhadas no Redo
                    //Assim que duplicar, ficará disponível o Undo
                    
                    // coloco a última operação no undo apenas para que esteja disponível para REDO
                    empilhar(pilhaUndo, r);

                    // Faço o objeto aparecer novamente, retiro a layer que o deixava invisível
                    r.get_Objeto().layer = 9;
                    break;


                case GerenciadorFerramentas.Ferramentas.remover:
                    empilhar(pilhaUndo, r);
                    r.get_Objeto().layer = 11;
                    break;

                case GerenciadorFerramentas.Ferramentas.colorir:
				
                    //Mudar para a cor antiga, e atualiza o último nome da cor, pois tinham sido autalizados juntos
                    Material antiga = (Material)Resources.Load(formatarString(r.get_CorAntiga(), MODO_DE_COR));
                    Debug.Log("Cena: " + r.get_Objeto().GetComponent<Renderer>().material.name + " Pilha: " + antiga.name);
                    r.set_CorAntiga(formatarString(r.get_Objeto().GetComponent<Renderer>().material.name, MODO_DE_COR));
                   
                    // Renderizar a cor antiga no objeto em questão
                    r.get_Objeto().GetComponent<Renderer>().material = antiga;

                    // coloco a última operação no undo apenas para que esteja disponível para REDO
                    empilhar(pilhaUndo, r);

                    break;

                case GerenciadorFerramentas.Ferramentas.mover:

                    // Posição atual antes de chamar o undo
                    Vector3 atual = r.get_Objeto().transform.position;
                    Quaternion rot = r.get_Objeto().transform.rotation;
                    // Antiga posição seta como atual depois de atualizar sua variável correspondente (feito acima)
                    r.get_Objeto().transform.position = r.get_PosicaoAntiga();
                    r.get_Objeto().transform.rotation = r.get_RotacaoAntiga();

                    r.set_PosicaoAntiga(atual);
                    r.set_RotacaoAntiga(rot);

                    //coloco a última operação no undo apenas para que esteja disponível para REDO
                    empilhar(pilhaUndo, r);

                    break;

            }
            
            r = null;
        }
        
    }

	private void FixedUpdate () {

		RaycastHit hit;

        // The ray reaches 100 units and only hits layer 9.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 100, 1 << 9))
        {
            // While an object is held, nothing new is found, so the else branch below keeps
            // goAtivo as the held object.
            if (!segurandoObjeto)
			{
                if ((hit.collider.tag == "Pegavel")|| (hit.collider.tag == "Balde")|| (hit.collider.tag == "Particula"))
                { 
					encontrou = true;
				}
				else
					encontrou = false;
			}
            else
                encontrou = false;
        }
        else
        {
            encontrou = false;
        }

		if (encontrou)
		{
			goAtivo = hit.collider.gameObject;
			if (texto != null)
				texto.text = goAtivo.name;
		}
		else
		{
			if (!segurandoObjeto)
			{
				if (texto != null)
					texto.text = "Nenhum";
				goAtivo = null;
			}
		}

		// The buttons become interactable only when their stack holds at least one record. This is
		// refreshed every physics step.
		if (undoBtn != null && undoBtn.IsActive ()) {
						if (pilhaUndo.Count < 1) {
								undoBtn.interactable = false;
						} else
								undoBtn.interactable = true;
				}
				if (redoBtn != null && redoBtn.IsActive ()) {
						if (pilhaRedo.Count < 1) {
								redoBtn.interactable = false;
						} else
								redoBtn.interactable = true;
				}

		Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * 100);
             
	}

    void Update()
    {
        if (goAtivo != null)
        {
			if (segurandoObjeto && Input.touchCount == 2) {
				// Touch 1's pixel delta is used as Euler degrees in local space. For example, a
				// 10-pixel horizontal drag rotates 10 degrees about local X.
				goAtivo.transform.Rotate (Input.GetTouch (1).deltaPosition);
			} else if (Input.touchCount == 3 && goAtivo.transform.parent.tag != "LEGO") {

				//scaling

				Touch touchZero = Input.GetTouch (1);
				Touch touchOne = Input.GetTouch (2);

				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float distanciaAtual = Vector2.Distance (touchZero.position, touchOne.position);

				// If began, Save current touch and initial dist, if moved, do the scalin
				if (touchZero.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Began) {
					// The scale is measured against the values saved when a touch begins, not
					// accumulated each frame, so it does not drift.
					distanciaInicial = distanciaAtual;
					escalaInicial = goAtivo.transform.localScale;
				} else if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved) {
					// For example, touches that start 200 px apart and move to 300 px apart give
					// 1.5 times the starting scale.
					float adiciona = distanciaAtual / distanciaInicial;

					goAtivo.transform.localScale = escalaInicial * adiciona;

				}

			}
        }
    }
}
