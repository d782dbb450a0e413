/*
 * Runs each task of the example scene through Cena, one xunit test per task, feeding it the text
 * commands a person would type and then checking transforms, layers, materials, sprites, UI state
 * and the captured console output. xunit builds a new Trabalhos for every test, so each test gets
 * a fresh scene and its own log. Parallel runs are disabled because Console.SetOut and static
 * fields such as Simulacao.aceleracao are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Ferramentas = GerenciadorFerramentas.Ferramentas;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada trabalho pela cena do example/, com os comandos que uma pessoa digitaria
public class Trabalhos {

	Cena cena = new Cena();
	/// <summary>
	/// Receives everything written to Console once the constructor redirects it; Sacudidas and the
	/// NullReferenceException check read it.
	/// </summary>
	StringWriter log = new StringWriter();

	public Trabalhos()
	{
		Console.SetOut(log);
		// Advances the new scene two steps through Quadros before any test acts on it.
		cena.Quadros(2);
	}

	/// <summary>
	/// A non-null result from Executar marks a rejected command, so the first rejected command
	/// fails the test and the ones after it never run.
	/// </summary>
	void Rodar(params string[] comandos)
	{
		foreach (string c in comandos)
			Assert.Null(cena.Executar(c));
	}

	static GameObject Obj(string nome) => Cena.Achar(nome);
	GameObject Cubo => Obj("Cubo");
	string Mirado => cena.raycastCamera.texto.text;
	Color Mira => cena.mira.GetComponent<Image>().color;
	static string Material(string nome) => Obj(nome).GetComponent<Renderer>().sharedMaterial.name;
	/// <summary>
	/// The 1e-4 tolerance absorbs float error from moving and snapping.
	/// </summary>
	static void Perto(Vector3 esperado, Vector3 obtido) => Assert.True(Vector3.Distance(esperado, obtido) < 1e-4f, $"{esperado} != {obtido}");
	/// <summary>
	/// Colors are compared through their formatted strings, so differences smaller than that
	/// formatting shows count as equal.
	/// </summary>
	static void Perto(Color esperada, Color obtida) => Assert.Equal(esperada.ToString(), obtida.ToString());
	/// <summary>
	/// Counts the log lines that begin with the shake message, one for each detected shake.
	/// </summary>
	int Sacudidas => log.ToString().Split('\n').Count(l => l.StartsWith("Shake event detected"));

	[Fact]
	public void Mira_acha_o_objeto_pegavel_a_frente()
	{
		// At the start the camera faces Cubo, which can be picked up, so the Mira is green.
		Assert.Equal("Cubo", Mirado);
		Assert.Equal(Color.green, Mira);
		Rodar("olhar Balde Azul");
		Assert.Equal("Balde Azul", Mirado);
		// The ray names the bucket, but the Mira stays white, so the bucket does not count as an
		// object that can be picked up.
		Assert.Equal(Color.white, Mira);
		Rodar("olhar Fogo");
		Assert.Equal(Color.green, Mira);
		// Raising the camera by 5 points the ray at nothing.
		Rodar("mover 0 5 0");
		Assert.Equal("Nenhum", Mirado);
		Assert.Equal(Color.white, Mira);
	}

	[Fact]
	public void Botoes_escolhem_a_ferramenta_e_trocam_os_sprites()
	{
		// Pressing a second tool switches straight to it, and only the active button shows the
		// sprite ending in Inv.
		Rodar("Colorir", "Remover");
		Assert.Equal(Ferramentas.remover, cena.ferramentas.ferramentaAtual);
		Assert.Equal("colorir", Obj("Colorir").GetComponent<Image>().sprite.name);
		Assert.Equal("removerInv", Obj("Remover").GetComponent<Image>().sprite.name);
		// Pressing the active tool again goes back to nenhum.
		Rodar("Remover");
		Assert.Equal(Ferramentas.nenhum, cena.ferramentas.ferramentaAtual);
		Assert.Equal("remover", Obj("Remover").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void Pegar_leva_o_objeto_com_a_camera_e_soltar_devolve_ao_marcador()
	{
		Transform fogo = Obj("Fogo").transform;
		Rodar("olhar Fogo", "pegar", "mover 0 0.5 0");
		Assert.Same(cena.camera.transform, fogo.parent);
		// After release, moving the camera leaves Fogo behind, parented to the marker at the
		// height it was carried to.
		Rodar("soltar", "mover 0 1 0");
		Assert.Same(cena.marcador.transform, fogo.parent);
		Perto(new Vector3(0.6f, 0.5f, 0), fogo.position);
		// Undo returns Fogo to where it was before it was picked up, and redo puts it back.
		Rodar("desfazer");
		Perto(new Vector3(0.6f, 0, 0), fogo.position);
		Rodar("refazer");
		Perto(new Vector3(0.6f, 0.5f, 0), fogo.position);
	}

	[Fact]
	public void Segundo_dedo_gira_o_segurado_e_pinca_muda_a_escala_menos_do_LEGO()
	{
		Rodar("pegar", "girar 30 0");
		Assert.Equal(Quaternion.Euler(new Vector3(30, 0, 0)).ToString(), Cubo.transform.rotation.ToString());
		// The pinch from 100 to 150 scales Cubo to 0.3.
		Rodar("soltar", "pinçar 100 150");
		Perto(new Vector3(0.3f, 0.3f, 0.3f), Cubo.transform.localScale);
		Rodar("olhar Peca2x2", "pinçar 100 150");
		// The same pinch on the LEGO piece is expected to leave its scale alone, as the test name
		// says.
		Perto(new Vector3(0.2f, 0.1f, 0.2f), Obj("Peca2x2").transform.localScale);
	}

	[Fact]
	public void Duplicar_deixa_a_copia_no_lugar_e_segura_o_original()
	{
		// With Duplicar, picking up leaves the clone at the origin while the original travels with
		// the camera.
		Rodar("Duplicar", "pegar", "mover 0 0.5 0", "soltar");
		Perto(Vector3.zero, Obj("Cubo(Clone)").transform.position);
		Perto(new Vector3(0, 0.5f, 0), Cubo.transform.position);
	}

	[Fact]
	public void Colorir_pega_a_cor_do_balde_e_pinta_o_objeto()
	{
		Rodar("olhar Balde Vermelho", "Colorir", "pegar");
		// With Colorir, picking up a bucket loads its color, and the Mira takes that color.
		Assert.Equal(Color.red, Mira);
		Rodar("olhar Cubo", "pegar", "soltar");
		Assert.Equal("Vermelho (Instance)", Material("Cubo"));
		Assert.Equal(Color.red, Mira); // o Crosshair desligado não muda mais a cor da Mira
		Rodar("desfazer");
		// Undo puts back the shared Branco material in place of the instance.
		Assert.Equal("Branco", Material("Cubo"));
		Rodar("olhar Fogo", "pegar");
		// Painting a particle object sets Particulas.m rather than a renderer material.
		Assert.Equal("Vermelho", Obj("Fogo").GetComponent<Particulas>().m.name);
	}

	[Fact]
	public void Remover_tira_o_objeto_do_alcance_do_raio()
	{
		Rodar("Remover", "pegar");
		// Remover moves the object from layer 9 to layer 11, where the ray no longer finds it.
		Assert.Equal(11, Cubo.layer);
		Assert.Equal("Nenhum", Mirado);
		Rodar("desfazer");
		Assert.Equal(9, Cubo.layer);
		Assert.Equal("Cubo", Mirado);
	}

	[Fact]
	public void Desfazer_e_refazer_so_se_apertam_quando_ha_o_que_fazer()
	{
		// Undo with empty history is rejected, and direct Undo and Redo calls leave the cube where
		// it was.
		Assert.NotNull(cena.Executar("desfazer"));
		cena.raycastCamera.Undo();
		cena.raycastCamera.Redo();
		Perto(Vector3.zero, Cubo.transform.position);
		Rodar("pegar", "mover 0 0.5 0", "soltar");
		Assert.True(cena.raycastCamera.undoBtn.interactable);
		Assert.False(cena.raycastCamera.redoBtn.interactable);
		Rodar("desfazer");
		Assert.False(cena.raycastCamera.undoBtn.interactable);
		Assert.True(cena.raycastCamera.redoBtn.interactable);
		Rodar("olhar Cubo", "Remover", "pegar"); // uma ação nova depois do desfazer: o refazer antigo não vale mais
		Assert.False(cena.raycastCamera.redoBtn.interactable);
	}

	[Fact]
	public void Desfazer_e_refazer_duplicar_remover_e_colorir()
	{
		Rodar("Duplicar", "pegar", "soltar", "desfazer");
		// Undoing a duplicate hides the clone on layer 11 instead of destroying it, so redo can
		// bring it back to layer 9.
		Assert.Equal(11, Obj("Cubo(Clone)").layer);
		Rodar("refazer");
		Assert.Equal(9, Obj("Cubo(Clone)").layer);
		Rodar("olhar Fogo", "Remover", "pegar", "desfazer");
		Assert.Equal(9, Obj("Fogo").layer);
		Rodar("refazer");
		Assert.Equal(11, Obj("Fogo").layer);
		// desfazer a segunda pintura volta à primeira, pelo nome antes do espaço ("Vermelho (Instance)")
		Rodar("Colorir", "olhar Balde Vermelho", "pegar", "olhar Cubo", "pegar", "soltar");
		Rodar("olhar Balde Azul", "pegar", "olhar Cubo", "pegar", "soltar", "desfazer");
		// Undoing the second painting brings back the material of the first painting.
		Assert.Equal("Vermelho", Material("Cubo"));
		Rodar("refazer");
		Assert.Equal("Azul", Material("Cubo"));
	}

	[Fact]
	public void Segurar_particula_mostra_os_sliders_que_mudam_raio_e_gravidade()
	{
		Rodar("olhar Fogo", "pegar");
		Assert.True(Obj("Sliders").activeSelf);
		// Holding a particle object swaps the tool buttons for the sliders, and tool commands are
		// rejected.
		Assert.False(Obj("Botoes").activeSelf);
		Assert.NotNull(cena.Executar("Colorir"));
		Rodar("raio 2", "gravidade 0.5");
		var efeito = Obj("Fogo").GetComponent<ParticleSystem>();
		Assert.Equal(2, efeito.shape.radius);
		// The gravity value is stored with its sign flipped, so 0.5 becomes -0.5.
		Assert.Equal(-0.5f, efeito.main.gravityModifier.constant);
		Rodar("soltar");
		Assert.False(Obj("Sliders").activeSelf);
		Assert.True(Obj("Botoes").activeSelf);
		// Once the object is released, slider commands are rejected again.
		Assert.NotNull(cena.Executar("raio 3"));
	}

	/// <summary>
	/// With the hue of blue, the HSV formula gives r = g = v(1 - s) and b = v; for example,
	/// Azul(0.5, 0.5) is (0.25, 0.25, 0.5).
	/// </summary>
	static Color Azul(float s, float v) => new Color(v * (1 - s), v * (1 - s), v); // HSV com o matiz do azul

	[Fact]
	public void Particulas_recolore_cada_tipo_pelo_material_a_cada_quadro()
	{
		var particulas = Obj("Fogo").GetComponent<Particulas>();
		var efeito = Obj("Fogo").GetComponent<ParticleSystem>();
		// Each case holds the particle type, the material resource, the expected colorMin and the
		// expected startColor.
		var casos = new (Particulas.ParticleType, string, Color, Color)[] {
			(Particulas.ParticleType.Fire, "Azul", default, Azul(0.5f, 0.5f)),
			(Particulas.ParticleType.Spray, "Azul", Azul(0.86f, 0.79f), Azul(0.55f, 0.54f)),
			(Particulas.ParticleType.Smoke, "Azul", default, Azul(1, 0.1686f)),
			(Particulas.ParticleType.Smoke, "Branco", default, new Color(0.1686f, 0.1686f, 0.1686f)),
			(Particulas.ParticleType.Sparks, "Azul", Azul(0.1333f, 0.5019f), Color.blue),
			(Particulas.ParticleType.Steam, "Azul", default, Azul(0.7294f, 1)),
			(Particulas.ParticleType.Steam, "Branco", default, Color.white),
			(Particulas.ParticleType.Steam, "Preto", default, Color.black),
			(Particulas.ParticleType.Flare, "Azul", Color.white, Azul(0.5529f, 1)),
		};
		foreach (var (tipo, cor, minima, inicial) in casos) {
			particulas.tipo = tipo;
			particulas.m = (Material)Resources.Load(cor);
			cena.Quadros(1);
			Perto(inicial, efeito.main.startColor.color);
			// A default Color has alpha 0, so colorMin is skipped for those cases.
			if (minima.a > 0)
				Perto(minima, efeito.main.startColor.colorMin);
		}
		// After the loop, the type is still Flare, and this checks the second key of its gradient.
		Perto(Azul(0.9843f, 0.847f), efeito.colorOverLifetime.color.gradient.colorKeys[1].color);
		particulas.tipo = Particulas.ParticleType.Fire;
		cena.Quadros(1);
		// Switching back to Fire turns the first gradient key pure blue.
		Perto(Color.blue, efeito.colorOverLifetime.color.gradient.colorKeys[0].color);
	}

	[Fact]
	public void Peca_LEGO_perto_do_encaixe_mostra_o_fantasma_e_solta_nele()
	{
		Rodar("olhar Peca1x1", "pegar", "mover -0.353 0.103 0.05");
		var fantasma = Obj("(Fantasma)Peca1x1");
		// Near a fitting snap point, a ghost copy appears on layer 9, and the held piece's
		// renderer is turned off.
		Assert.Equal(9, fantasma.layer);
		Perto(new Vector3(1.25f, 0.1f, 0.05f), fantasma.transform.position);
		Assert.False(Obj("Peca1x1").GetComponent<Renderer>().enabled);
		Rodar("soltar");
		Perto(new Vector3(1.25f, 0.1f, 0.05f), Obj("Peca1x1").transform.position);
		// After release, the piece sits where the ghost was, and the ghost moves to layer 2,
		// Unity's Ignore Raycast layer.
		Assert.Equal(2, fantasma.layer);
		cena = new Cena(); // sem modelo não há fantasma: a peça segue à vista e o K ainda a encaixa
		Obj("Peca1x1").GetComponent<SnapLego>().modelo = null;
		Rodar("olhar Peca1x1", "pegar", "mover -0.353 0.103 0.05");
		Assert.True(Obj("Peca1x1").GetComponent<Renderer>().enabled);
		Rodar("tecla K", "soltar");
		Perto(new Vector3(1.25f, 0.1f, 0.05f), Obj("Peca1x1").transform.position);
		// The run without a model must log no NullReferenceException.
		Assert.DoesNotContain("NullReferenceException", log.ToString());
	}

	[Fact]
	public void SnapLego_liga_so_macho_com_femea_mais_perto_que_a_distancia_maxima()
	{
		var snap = Obj("Peca1x1").GetComponent<SnapLego>();
		Rodar("olhar Peca1x1", "pegar", "mover -0.35 0 0.05"); // machos sobre machos, fêmeas sobre fêmeas
		Assert.False(snap.encontrouSnap);
		Rodar("mover 0 0.089 0"); // a fêmea a 0.011 do macho
		Assert.False(snap.encontrouSnap);
		// Another 0.002 brings the gap under the maximum distance, so K finds the snap.
		Rodar("mover 0 0.002 0", "tecla K");
		Assert.True(snap.encontrouSnap);
		Perto(new Vector3(1.25f, 0.1f, 0.05f), Obj("Peca1x1").transform.position);
	}

	[Fact]
	public void Sacudir_e_visto_uma_vez_a_cada_tempoEspera()
	{
		Simulacao.aceleracao = Cena.REPOUSO + new Vector3(1.9f, 0, 0); // abaixo do limiar
		cena.Quadros(1);
		Simulacao.aceleracao = Cena.REPOUSO;
		Assert.Equal(0, Sacudidas);
		// Two shakes in a row count once, and after waiting 5 a new shake counts again.
		Rodar("sacudir", "sacudir");
		Assert.Equal(1, Sacudidas);
		Rodar("esperar 5", "sacudir");
		Assert.Equal(2, Sacudidas);
		// The mobile scene writes its shake to the DebugMobile text, so the console count stays at
		// 2.
		var celular = new Cena(true);
		celular.Quadros(2);
		celular.Executar("sacudir");
		Assert.Contains(": ", Obj("DebugMobile").GetComponent<Text>().text);
		Assert.Equal(2, Sacudidas);
	}

	[Fact]
	public void Fps_mede_os_quadros_de_cada_segundo()
	{
		// 90 frames of 1/30 s cover 3 seconds, which the label reports as 30 FPS.
		for (int i = 0; i < 90; i++)
			Simulacao.Quadro(1 / 30f);
		Assert.Equal("FPS: 30", Simulacao.rotulos.Single());
	}

	[Fact]
	public void NaoDormir_deixa_a_tela_acesa()
	{
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void Pegavel_registra_o_que_entra_nele()
	{
		// Moving the held cube 0.5 along x brings it into Fogo, which writes the name of what
		// entered it to the log.
		Rodar("pegar", "mover 0.5 0 0");
		Assert.Contains("Fogo\n", log.ToString());
	}
}
