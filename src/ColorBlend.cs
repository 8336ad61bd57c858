using UnityEngine;

// On the ocean: hands the weather's two water colours to the ocean shader, which blends them by
// viewing angle (light at grazing, acute angles, dark looking down).
public class ColorBlend : MonoBehaviour
{
	public Color oceanacute;
	public Color oceanobtuse;

	void Update()
	{
		Renderer ocean = GetComponent<Renderer>();
		if (ocean != null)
		{
			ocean.material.SetColor("_AcuteColor", oceanacute);
			ocean.material.SetColor("_ObtuseColor", oceanobtuse);
		}
	}
}
