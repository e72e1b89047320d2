// Replaces the UI kit's (EZ GUI) EZScreenPlacement: keeps an object placed relative to the camera that renders it.
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
	public Camera renderCamera;

	public void SetCamera(Camera c)
	{
		renderCamera = c;
	}
}
