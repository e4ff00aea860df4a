/*
 * When a collider tagged as the camera root enters or stays in this trigger, the road borrows one
 * controller from RoadTextureManager. The controller backs up the listed renderers and applies the
 * covered texture. On exit, the controller restores them and goes back to the manager. The null
 * checks keep one controller per overlap, and the Stay handler covers overlaps that Enter missed.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadTexture : MonoBehaviour
{
	[SerializeField]
	private List<Renderer> modelRendererLst;
	[SerializeField]
	private Texture textureWhenBeCovered;

	private TextureSwitchController switchController;
	
	private void OnTriggerEnter(Collider _clder)
	{
		if (switchController==null && _clder.CompareTag(CommonStr.Instance.CameraRoot))
		{
			switchController = RoadTextureManager.Instance.GetOneController();
			switchController.BackUpAll(modelRendererLst,textureWhenBeCovered);
		}
		
	}

	private void OnTriggerStay(Collider _clder)
	{
		if (switchController==null && _clder.CompareTag(CommonStr.Instance.CameraRoot))
		{
			switchController = RoadTextureManager.Instance.GetOneController();
			switchController.BackUpAll(modelRendererLst,textureWhenBeCovered);
		}
	}

	private void OnTriggerExit(Collider _clder)
	{
		if (switchController!=null && _clder.CompareTag(CommonStr.Instance.CameraRoot))
		{
			switchController.RestoreAll(modelRendererLst);
			RoadTextureManager.Instance.Recycle(switchController);
			switchController = null;
		}
	}		
}
