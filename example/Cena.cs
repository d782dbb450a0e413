// O início: faz o papel do Unity e do celular. Monta em código a cena que o Unity carregaria, roda os
// quadros do stand-in e lê um comando por linha, mostrando depois de cada um o que a tela mostra.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built scene and the handles the commands need: the camera that the commands turn and
/// move, the marker that parents every target object, the crosshair, and the two scripts whose
/// state Tela prints.
/// </summary>
public class Cena {

	/// <summary>
	/// Seconds per simulated frame; esperar converts seconds with it, so 0.5 s becomes
	/// Math.Round(0.5 / (1/60)) = 30 frames.
	/// </summary>
	public const float QUADRO = 1 / 60f;
	public static readonly Vector3 REPOUSO = new Vector3(0, 0, -1); // aceleração do celular deitado, parado

	public GameObject camera, marcador, mira;
	public RaycastCamera raycastCamera;
	public GerenciadorFerramentas ferramentas;

	/// <summary>
	/// Parents with worldPositionStays false, so any localPosition set afterwards is relative to
	/// the parent; with no parent the object sits at the root.
	/// </summary>
	static GameObject Criar(string nome, GameObject pai = null, string tag = "Untagged", int layer = 0)
	{
		var g = new GameObject(nome) { tag = tag, layer = layer };
		if (pai != null)
			g.transform.SetParent(pai.transform, false);
		return g;
	}

	// Um objeto sobre o marcador que o raio acha: camada 9, com colisor e material
	static GameObject Objeto(string nome, GameObject pai, string tag, float x, float escala, string cor)
	{
		var g = Criar(nome, pai, tag, 9);
		g.transform.localPosition = new Vector3(x, 0, 0);
		g.transform.localScale = new Vector3(escala, escala, escala);
		g.AddComponent<BoxCollider>();
		// The material is loaded by the colour's name; when no such asset loads, the cast gives
		// null and the renderer has no material.
		g.AddComponent<Renderer>().material = (Material)Resources.Load(cor);
		return g;
	}

	Button Botao(string nome, GameObject pai, Action acao)
	{
		var b = Criar(nome, pai).AddComponent<Button>();
		b.onClick.AddListener(() => acao());
		return b;
	}

	/// <summary>
	/// Resets the shared simulation first because objects register in a global list as they are
	/// created: building before the reset would lose them, and without it a second Cena would also
	/// see the first one's objects.
	/// </summary>
	public Cena(bool celular = false)
	{
		Simulacao.Reiniciar();
		Simulacao.celular = celular;
		Simulacao.aceleracao = REPOUSO;

		camera = Criar("ARCamera", null, "MainCamera");
		camera.transform.localPosition = new Vector3(0, 0, -2);
		// Every layer except 2 and 11 is drawn, and Visivel tests against this mask.
		camera.AddComponent<Camera>().cullingMask = ~(1 << 2 | 1 << 11);
		marcador = Criar("ImageTarget");

		var raycast = Criar("Raycast");
		raycastCamera = raycast.AddComponent<RaycastCamera>();
		ferramentas = raycast.AddComponent<GerenciadorFerramentas>();
		raycastCamera.paiCamera = camera;
		raycastCamera.paiMarcador = marcador;
		raycastCamera.texto = Criar("Texto").AddComponent<Text>();
		raycastCamera.debugTxt = Criar("DebugMobile").AddComponent<Text>();
		mira = Criar("Mira");
		mira.AddComponent<Image>();
		mira.AddComponent<Crosshair>();

		var botoes = Criar("Botoes", null, "Botoes");
		var efeito = botoes.AddComponent<efeitoDosBotoes>();
		foreach (string nome in new[] { "Colorir", "Remover", "Duplicar" }) {
			// Each button gets a normal and an inverted sprite, stored by reflection into the
			// effect's fields of the same names, e.g. colorir and colorirInv; if a field of that
			// name is missing, GetField returns null and SetValue throws.
			Sprite normal = new Sprite { name = nome.ToLower() }, invertido = new Sprite { name = nome.ToLower() + "Inv" };
			typeof(efeitoDosBotoes).GetField(normal.name).SetValue(efeito, normal);
			typeof(efeitoDosBotoes).GetField(invertido.name).SetValue(efeito, invertido);
			// A click first switches the button images, then selects the tool of the same name.
			Botao(nome, botoes, () => { efeito.TransicaoDeCores(nome); ferramentas.SelecionarFerramenta(nome); }).gameObject.AddComponent<Image>().sprite = normal;
		}
		// Undo and redo buttons sit at the root under the names that Comando rebuilds from
		// desfazer and refazer.
		raycastCamera.undoBtn = Botao("Desfazer", null, raycastCamera.Undo);
		raycastCamera.redoBtn = Botao("Refazer", null, raycastCamera.Redo);
		var sliders = Criar("Sliders", null, "Sliders");
		// Created inactive: GameObject.Find skips them, so raio and gravidade answer that the
		// slider is not on screen until Sliders is activated.
		sliders.SetActive(false);
		// The slider's value is not passed on; alteraRaio and alteraGravidade take no argument.
		Criar("Raio", sliders).AddComponent<Slider>().onValueChanged.AddListener(v => raycastCamera.alteraRaio());
		Criar("Gravidade", sliders).AddComponent<Slider>().onValueChanged.AddListener(v => raycastCamera.alteraGravidade());

		string[] cores = { "Vermelho", "Laranja", "Amarelo", "Verde", "Azul", "Preto", "Branco" };
		for (int i = 0; i < cores.Length; i++)
			Objeto("Balde " + cores[i], marcador, "Balde", -2.8f + 0.4f * i, 0.2f, cores[i]);
		var cubo = Objeto("Cubo", marcador, "Pegavel", 0, 0.2f, "Branco");
		cubo.AddComponent<Pegavel>();
		// A trigger collider, so its overlaps with other enabled boxes raise OnTriggerEnter in the
		// frame loop.
		cubo.GetComponent<BoxCollider>().isTrigger = true;
		var particulas = Objeto("Fogo", marcador, "Particula", 0.6f, 0.2f, "Branco").AddComponent<Particulas>();
		particulas.tipo = Particulas.ParticleType.Fire;
		particulas.m = (Material)Resources.Load("Branco");

		var lego = Criar("LEGO", marcador, "LEGO");
		// Layer 2 is excluded by the camera's culling mask, so Visivel never counts this model as
		// visible.
		var modelo = Criar("ModeloLego", lego, "Untagged", 2);
		modelo.AddComponent<Renderer>();
		Peca("Peca2x2", lego, 1.2f, new Vector3(0.2f, 0.1f, 0.2f), ParametrosLego.TipoLego.Lego2x2, modelo);
		Peca("Peca1x1", lego, 1.6f, new Vector3(0.1f, 0.1f, 0.1f), ParametrosLego.TipoLego.Lego1x1, modelo);

		var sistema = Criar("Sistema");
		sistema.AddComponent<fps_>();
		sistema.AddComponent<naoDormir>();
		sistema.AddComponent<ShakeMobile>();
	}

	static void Peca(string nome, GameObject lego, float x, Vector3 escala, ParametrosLego.TipoLego tipo, GameObject modelo)
	{
		var peca = Objeto(nome, lego, "Pegavel", x, 1, "Branco");
		// Overrides the uniform scale of 1 that Objeto set, giving the piece its own box size.
		peca.transform.localScale = escala;
		var snap = peca.AddComponent<SnapLego>();
		snap.tipoPeca = tipo;
		snap.modelo = modelo;
	}

	public void Quadros(int n)
	{
		for (int i = 0; i < n; i++)
			Simulacao.Quadro(QUADRO);
	}

	/// <summary>
	/// Touches exist for exactly one frame and are cleared afterwards, so on the next frame
	/// touchCount is back to zero.
	/// </summary>
	void Toques(params Touch[] toques)
	{
		Simulacao.toques.AddRange(toques);
		Quadros(1);
		Simulacao.toques.Clear();
	}

	// Um comando digitado; depois dele passam alguns quadros. Devolve o que ele tem a dizer, ou null
	public string Executar(string linha)
	{
		// Repeated spaces are dropped: "  olhar   Balde Azul" gives olhar plus the name "Balde
		// Azul". The ten frames after every command let scripts react before Tela is printed.
		string resposta = Comando(linha.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		Quadros(10);
		return resposta;
	}

	string Comando(string[] p)
	{
		if (p.Length == 0)
			return null;
		// Numbers use a dot as decimal separator in any culture; a missing or malformed number
		// throws, and Main prints the exception's message.
		Func<int, float> numero = i => float.Parse(p[i], CultureInfo.InvariantCulture);
		// controle upper-cases the first letter, turning desfazer into the button name Desfazer
		// and raio into the slider name Raio.
		string nome = string.Join(" ", p.Skip(1)), controle = char.ToUpper(p[0][0]) + p[0].Substring(1);
		switch (p[0]) {
		case "olhar":
			GameObject alvo = Achar(nome);
			// An object that exists but is inactive, has its renderer off or lies on a culled
			// layer cannot be looked at.
			if (alvo == null || !Visivel(alvo))
				return "não se vê " + nome;
			camera.transform.rotation = Quaternion.LookRotation(alvo.transform.position - camera.transform.position);
			break;
		case "mover":
			camera.transform.position = camera.transform.position + new Vector3(numero(1), numero(2), numero(3));
			break;
		case "pegar":
			raycastCamera.btn_PegaObjeto();
			break;
		case "soltar":
			raycastCamera.btn_SoltaBotao();
			break;
		// Matching is case-sensitive: tool commands are typed capitalised, desfazer and refazer in
		// lower case.
		case "Colorir": case "Remover": case "Duplicar": case "desfazer": case "refazer":
			Button botao = GameObject.Find(controle)?.GetComponent<Button>();
			if (botao == null || !botao.interactable)
				return "o botão " + controle + " não pode ser apertado agora";
			botao.onClick.Invoke();
			break;
		case "raio": case "gravidade":
			Slider slider = GameObject.Find(controle)?.GetComponent<Slider>();
			if (slider == null)
				return "o slider " + controle + " não está na tela";
			// Setting the value it already has raises no onValueChanged, so the scripts are not
			// told.
			slider.value = numero(1);
			break;
		case "girar":
			Toques(new Touch(), new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(numero(1), numero(2)) });
			break;
		case "pinçar":
			// A pinch takes two frames: three touches with the third at x = first number, then the
			// second held still and the third moved to x = second number.
			Toques(new Touch(), new Touch(), new Touch { position = new Vector2(numero(1), 0) });
			Toques(new Touch(), new Touch { phase = TouchPhase.Stationary }, new Touch { phase = TouchPhase.Moved, position = new Vector2(numero(2), 0) });
			break;
		case "tecla":
			// Only names defined in KeyCode parse; the key is seen in the first of the ten frames
			// that follow, because each frame clears the keys at its end.
			Simulacao.teclas.Add(Enum.Parse<KeyCode>(p[1]));
			break;
		case "sacudir":
			// A shake is one frame with acceleration offset by (3, 3, 0) from rest, then rest
			// again.
			Simulacao.aceleracao = REPOUSO + new Vector3(3, 3, 0);
			Quadros(1);
			Simulacao.aceleracao = REPOUSO;
			break;
		case "esperar":
			// Waits in whole frames: esperar 1 runs 60 frames, plus the ten that Executar always
			// adds.
			Quadros((int)Math.Round(numero(1) / QUADRO));
			break;
		case "ver":
			return Ver(nome);
		default:
			return "comando desconhecido: " + p[0];
		}
		return null;
	}

	/// <summary>
	/// Searches inactive objects too, unlike GameObject.Find, and returns the first GameObject with
	/// exactly that name, or null.
	/// </summary>
	public static GameObject Achar(string nome) => Resources.FindObjectsOfTypeAll(typeof(GameObject)).FirstOrDefault(o => o.name == nome) as GameObject;

	// Na tela: ativo, com o renderer ligado e numa camada que a câmera mostra
	bool Visivel(GameObject g) => g.activeInHierarchy && g.GetComponent<Renderer>()?.enabled != false && (camera.GetComponent<Camera>().cullingMask & 1 << g.layer) != 0;

	static string SimNao(bool b) => b ? "sim" : "não";

	public string Ver(string nome)
	{
		GameObject g = Achar(nome);
		if (g == null)
			return "não há " + nome;
		Transform t = g.transform;
		string s = $"{nome}: ativo {SimNao(g.activeInHierarchy)}, camada {g.layer}, posição {t.position}, rotação {t.rotation}, escala {t.localScale}, {(Visivel(g) ? "visível" : "escondido")}";
		Material m = g.GetComponent<Renderer>()?.sharedMaterial;
		if (m != null)
			s += $", material {m.name} {m.color}";
		var efeito = g.GetComponent<ParticleSystem>();
		if (efeito != null) {
			var inicial = efeito.main.startColor;
			// A two-colour start shows as "min a max"; other modes show only the colour field.
			s += $", cor inicial {(inicial.mode == ParticleSystemGradientMode.TwoColors ? inicial.colorMin + " a " : "")}{inicial.color}"
				+ $", cor ao longo da vida {string.Join(" ", efeito.colorOverLifetime.color.gradient.colorKeys.Select(k => k.color + "@" + k.time.ToString(CultureInfo.InvariantCulture)))}"
				+ FormattableString.Invariant($", raio {efeito.shape.radius}, gravidade {efeito.main.gravityModifier.constant}");
		}
		if (g.GetComponent<Text>() is Text texto)
			s += $", texto \"{texto.text}\"";
		if (g.GetComponent<Image>() is Image imagem)
			s += $", imagem {imagem.sprite?.name} {imagem.color}";
		return s;
	}

	public string Tela() => $"mira: {raycastCamera.texto.text} | cor da mira: {mira.GetComponent<Image>().color} | ferramenta: {ferramentas.ferramentaAtual}"
		+ $" | desfazer: {SimNao(raycastCamera.undoBtn.interactable)} | refazer: {SimNao(raycastCamera.redoBtn.interactable)} | {string.Join(" ", Simulacao.rotulos)}";

	public static void Main(string[] args)
	{
		var cena = new Cena(args.Contains("celular"));
		// 61 frames of 1/60 s run before the first screen, a little over one second of simulated
		// time.
		cena.Quadros(61);
		Console.WriteLine(Screen.sleepTimeout == SleepTimeout.NeverSleep ? "a tela não dorme" : "a tela pode dormir");
		Console.WriteLine(cena.Tela());
		// Reads until end of input; an exception from one command prints its message and the loop
		// goes on, and the screen line is printed after every line either way.
		for (string linha; (linha = Console.ReadLine()) != null;) {
			try {
				string resposta = cena.Executar(linha);
				if (resposta != null)
					Console.WriteLine(resposta);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
			Console.WriteLine(cena.Tela());
		}
	}
}
