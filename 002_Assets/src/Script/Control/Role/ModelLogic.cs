/*
 * Switches the hero's displayed model. InitRoleModel hides the current one, then shows the named
 * child or instantiates it from resources under this object. It caches the model's Hero and
 * RoleAnimEvent, gives the animation to RoleControl and raises the static change event. The
 * mount-point properties read the cached RoleAnimEvent, so InitRoleModel must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 主角模型：显示指定角色模型（主角下的同名子物体，没有时从 Resources/Prefabs/Hero 实例化），提供模型上的挂点
public class ModelLogic : MonoBehaviour
{
	public static event Action<GameObject> OnModelChangeEvent;

	public GameObject CurrentModel { get; private set; }
	public Hero CurHero { get; private set; }
	public RoleAnimEvent CurrentAnimEvent { get; private set; }

	public Transform CurrentHPTipTrans
	{
		get { return CurrentAnimEvent.HPTipRootTrans; }
	}

	public Transform CurrentRolePosTransform
	{
		get { return CurrentAnimEvent.m_RolePosObj; }
	}

	public GameObject CurrentLaserEffect
	{
		get { return CurrentAnimEvent.m_LaserEffect; }
	}

	public void InitRoleModel(string _modelName)
	{
		if (CurrentModel != null)
			CurrentModel.SetActive(false);
		Transform modelTrans = transform.Find(_modelName);
		if (modelTrans == null)
		{
			// The resource path uses the name in upper case, while the instance keeps the given
			// name, so later calls find it with transform.Find.
			GameObject model = (GameObject)Instantiate(Resources.Load("Prefabs/Hero/" + _modelName.ToUpper(), typeof(GameObject)));
			model.name = _modelName;
			modelTrans = model.transform;
			modelTrans.parent = transform;
			modelTrans.localPosition = Vector3.zero;
			modelTrans.localRotation = Quaternion.identity;
		}
		CurrentModel = modelTrans.gameObject;
		CurrentModel.SetActive(true);
		CurHero = CurrentModel.GetComponent<Hero>();
		CurrentAnimEvent = CurrentModel.GetComponentInChildren<RoleAnimEvent>();
		GetComponent<RoleControl>().m_animation = CurrentAnimEvent.CurAnimDynamic;
		if (OnModelChangeEvent != null)
			OnModelChangeEvent(CurrentModel);
	}

	// 换装后重新收集模型的渲染器（闪烁、透明等效果用）
	public void SetHeroRender()
	{
		CurrentAnimEvent.m_HeroRenderers = new List<Renderer>(CurrentModel.GetComponentsInChildren<Renderer>());
		SpeedManager.m_pIns.SetRenderer(CurrentAnimEvent.m_HeroRenderers.ToArray());
	}

	// 满级角色显示翅膀
	public void SetHeroWing()
	{
		// Wing visibility follows whether the current hero type has reached max level.
		if (GameRunningData.m_pIns.RoleLevelMax(CurHero.HeroType))
			CurHero.ShowHeroWing();
		else
			CurHero.HideHeroWing();
	}

	public void GameStart()
	{
		CurrentModel.SetActive(true);
		SetHeroWing();
	}
}
