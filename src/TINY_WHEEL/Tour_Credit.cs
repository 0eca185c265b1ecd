/*
 * Shows a credit card that fades in during the tour. init sets the two texts and builds the iTween
 * parameter tables, so it must run before show or hide. show activates the object, zeroes each
 * alpha, then fades the background to 0.85 over 1.2 s, the company name after 1 s and the car name
 * after 2 s. hide fades everything, including children, to 0 after 1 s.
 */
using UnityEngine;
using System.Collections;

public class Tour_Credit:MonoBehaviour
{
	public GameObject background;
	public GameObject container_texts;

	public TextMesh tm_companyName;
	public TextMesh tm_carName;
	
	private Hashtable _bgFadeInHash;
	private Hashtable _companyNameFadeInHash;
	private Hashtable _carNameFadeInHash;
	private Hashtable _allFadeOutHash;

	public void init (string comName, string carName)
	{
		tm_companyName.text = comName;
		tm_carName.text = carName;

		_bgFadeInHash = iTween.Hash(
									"a", 0.85,
									"time", 1.2f
									);

		_companyNameFadeInHash = iTween.Hash(
											"a", 1,
											"delay", 1f,
											"time", 1f
											);

		_carNameFadeInHash = iTween.Hash(
										"a", 1,
										"delay", 2f,
										"time", 1f
										);

		_allFadeOutHash = iTween.Hash(
									"a", 0f,
									"delay", 1f,
									"time", 1f,
									"includechildren", true
									);
	}

	public void hide ()
	{
		// The fade-out starts only while the object is active.
		if (gameObject.active) {
			iTween.ColorTo(gameObject, _allFadeOutHash);
		}
	}

	public void show ()
	{
		gameObject.SetActiveRecursively(true);

		Color color;

		// Alpha is set to 0 before the tweens so each fade starts from transparent, even if the
		// card was shown before.
		color = tm_companyName.renderer.material.color;
		tm_companyName.renderer.material.color = new Color(color.r, color.g, color.b, 0f);

		color = tm_carName.renderer.material.color;
		tm_carName.renderer.material.color = new Color(color.r, color.g, color.b, 0f);

		color = background.renderer.material.color;
		background.renderer.material.color = new Color(color.r, color.g, color.b, 0f);

		iTween.ColorTo(background, _bgFadeInHash);
		iTween.ColorTo(tm_companyName.gameObject, _companyNameFadeInHash);
		iTween.ColorTo(tm_carName.gameObject, _carNameFadeInHash);
	}
}
