/*
 * Tints the attached particle system each frame from the hue of a material, both in play mode and
 * in the editor. Start caches the ParticleSystem and its color-over-lifetime module. Update then
 * passes the public field m to AtualizaCor, which keeps only the material's hue and rebuilds
 * colors with fixed saturation and value chosen by tipo. Start must run first, since efeito is
 * used without a null check.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[ExecuteInEditMode]
public class Particulas : MonoBehaviour {

	ParticleSystem efeito;
	public enum ParticleType { Fire, Sparks, Steam, Flare, Smoke, Spray };
	public ParticleType tipo;

	/// <summary>
	/// This module struct is a handle to the particle system, so assigning its color in AtualizaCor
	/// changes the live effect.
	/// </summary>
	ParticleSystem.ColorOverLifetimeModule colorModule;
	ParticleSystem.MinMaxGradient colorM;

	public Material m;

	// Use this for initialization
	void Start () {

		efeito = GetComponent<ParticleSystem> ();
		colorModule = efeito.colorOverLifetime;

	}

	/// <summary>
	/// The parameter m shadows the field of the same name, and Update passes the field.
	/// </summary>
	public void AtualizaCor(Material m)
	{
		float H, S, V;
		Color startC, endC;

		switch (tipo) {
		case ParticleType.Fire:
			Gradient gradient = new Gradient ();
			// The existing alpha keys are reused so that only the colors change, fading from the
			// material color to white over each particle's life.
			gradient.SetKeys (new GradientColorKey[] { new GradientColorKey (m.color, 0.0f), new GradientColorKey (Color.white, 1.0f) }, colorModule.color.gradient.alphaKeys);
			colorModule.color = gradient;

			Color.RGBToHSV (m.color, out H, out S, out V);
			var main = efeito.main;
			ParticleSystem.MinMaxGradient startFire = main.startColor;
			// A pure red material (H = 0) gives HSVToRGB(0, 0.5, 0.5), a dull red start color.
			startFire.color = Color.HSVToRGB (H, 0.5f, 0.5f);
			main.startColor = startFire;

			break;
		case ParticleType.Spray:

			Color.RGBToHSV (m.color, out H, out S, out V);
			startC = Color.HSVToRGB (H, 0.86f, 0.79f);
			endC = Color.HSVToRGB (H, 0.55f, 0.54f);

			var mainModule = efeito.main;
			// With two colors, each particle starts at a random color between startC and endC.
			mainModule.startColor = new ParticleSystem.MinMaxGradient (startC,endC);

			break;
		case ParticleType.Smoke:
			Color.RGBToHSV (m.color, out H, out S, out V);
			// For the material named "Branco", saturation 0 gives dark gray instead of a tinted
			// smoke.
			if (m.name == "Branco") {
				startC = Color.HSVToRGB (H, 0.0f, 0.1686f);
			} else {
				startC = Color.HSVToRGB (H, 1.0f, 0.1686f);
			}
			var mainSmoke = efeito.main;
			ParticleSystem.MinMaxGradient startSmoke = mainSmoke.startColor;
			startSmoke.color = startC;
			mainSmoke.startColor = startSmoke;
			break;

		case ParticleType.Sparks:
			Color.RGBToHSV (m.color, out H, out S, out V);
			startC = Color.HSVToRGB (H, 0.1333f, 0.5019f);
			endC = Color.HSVToRGB (H, 1, 1);

			var mainSparks = efeito.main;
			mainSparks.startColor = new ParticleSystem.MinMaxGradient(startC, endC);
				
			break;

		case ParticleType.Flare:
			Color.RGBToHSV (m.color, out H, out S, out V);

			Color shadow = Color.HSVToRGB (H, 0.9843f, 0.847f);
			Color end = Color.HSVToRGB (H,0.5529f, 1);

			Color.RGBToHSV (end, out H, out S, out V);

			Gradient gradientFlare = new Gradient ();
			// White at birth and death, with the shadow tint reached at 18.1% of the lifetime.
			gradientFlare.SetKeys (new GradientColorKey[] { new GradientColorKey (Color.white, 0.0f), new GradientColorKey (shadow, 0.181f), new GradientColorKey (Color.white, 1.0f) }, colorModule.color.gradient.alphaKeys);
			colorModule.color = gradientFlare;

			var mainFlare = efeito.main;
			mainFlare.startColor = new ParticleSystem.MinMaxGradient(Color.white, end);

			break;

		case ParticleType.Steam:
			Color.RGBToHSV (m.color, out H, out S, out V);
			if (m.name == "Branco") {
				startC = Color.HSVToRGB (H, 0.0f, 1f);
			} else if (m.name == "Preto") {
				startC = Color.HSVToRGB (H, 0.0f, 0.0f);
			} else {
				startC = Color.HSVToRGB (H, 0.7294f, 1f);
			}
			var mainSteam = efeito.main;
			ParticleSystem.MinMaxGradient startSteam = mainSteam.startColor;
			startSteam.color = startC;
			mainSteam.startColor = startSteam;
			break;
		}
	}
	// Update is called once per frame
	void Update () {

		// Because this runs every frame, a new m set by RaycastCamera shows on the next frame.
		AtualizaCor(m);
	}
}
