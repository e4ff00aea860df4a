/*
 * Runs the parent–child reward slot machine. StartScroll picks the child or parent reward texts
 * and key map, fills the reel with pooled QZItem entries, lists the rewards and shows a flashing
 * prompt. Scroll then draws a result and starts the Move coroutine, which spins SlotRoot through
 * two wraps, stops on the drawn entry and plays the feedback. ShowResult, invoked two seconds
 * later, closes the reward list if it is open, reports the result to QinZiPanelLogic and returns
 * the entries to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QZSlotManager : BaseWin
{
	public static QZSlotManager m_pIns = null;
	public QZItem DecObj;

	public GameObject SlotRoot;

	public List<QZItem> item;

	public UILabel[] rewardListLab;

	public float slotSpeed;

	private int resultNum;

	private int slotTimes;

	private int slotResult;

	private bool curIsRunning;

	private AudioSource QzSlotAS;

	public UILabel LotteryResultDesc;

	private float m_fFlashTimer;

	private List<string> Descinfo;

	/// <summary>
	/// Points at ChildSlotProMap or ParentSlotProMap after StartScroll; its keys run from 10 to 100
	/// and its values index Descinfo from 0 to 9.
	/// </summary>
	public IDictionary<int, int> SlotProMap;

	private List<string> ParentDescinfo;

	public IDictionary<int, int> ParentSlotProMap;

	private List<string> ChildDescinfo;

	public IDictionary<int, int> ChildSlotProMap;

	private IList<QZItem> cacheItemLst;

	public Animation StartBtnAnim;

	private int spacing;

	public UISprite AwardMask;

	public GameObject LottoryEffectRoot;

	public TweenPosition RewardListTween;

	public GameObject ArrowUp;

	public GameObject ArrowDown;

	private bool isShow;

	public QZSlotManager()
	{
		Descinfo = new List<string>();
		SlotProMap = new Dictionary<int, int>();
		ParentDescinfo = new List<string>
		{
			"★宝贝和爸爸妈妈锻炼身体1小时★",
			"★宝贝帮爸爸妈妈做1次家务★",
			"★宝贝为爸爸妈妈画1幅画★",
			"★宝贝收拾自己的房间1次★",
			"★宝贝好好学习半小时★",
			"★宝贝为爸爸妈妈讲1个故事★",
			"★宝贝今天的游戏时间缩短30分钟★",
			"★宝贝为爸爸妈妈捶一次背★",
			"★宝贝背诵诗词1首★",
			"★宝贝练习英语10分钟★"
		};
		ParentSlotProMap = new Dictionary<int, int>
		{
			{
				10,
				0
			},
			{
				20,
				1
			},
			{
				30,
				2
			},
			{
				40,
				3
			},
			{
				50,
				4
			},
			{
				60,
				5
			},
			{
				70,
				6
			},
			{
				80,
				7
			},
			{
				90,
				8
			},
			{
				100,
				9
			}
		};
		ChildDescinfo = new List<string>
		{
			"★爸爸妈妈帮宝贝买1个玩具★",
			"★爸爸妈妈口头表扬宝贝3次★",
			"★爸爸妈妈带宝贝去看1次电影★",
			"★爸爸妈妈摸头并拥抱宝贝1次★",
			"★爸爸妈妈给宝贝买1个新的文具盒★",
			"★爸爸妈妈带宝贝出去吃1次大餐★",
			"★宝贝今天可以多玩30分钟游戏★",
			"★爸爸妈妈带宝贝去游乐园玩1次★",
			"★爸爸妈妈今天不准批评宝贝★",
			"★宝贝获得20分钟看电视的时间★"
		};
		ChildSlotProMap = new Dictionary<int, int>
		{
			{
				10,
				0
			},
			{
				20,
				1
			},
			{
				30,
				2
			},
			{
				40,
				3
			},
			{
				50,
				4
			},
			{
				60,
				5
			},
			{
				70,
				6
			},
			{
				80,
				7
			},
			{
				90,
				8
			},
			{
				100,
				9
			}
		};
		cacheItemLst = new List<QZItem>();
		spacing = 108;
	}

	private void Update()
	{
		// Blinks the result label every 0.5 s for as long as it has text.
		if (!string.IsNullOrEmpty(LotteryResultDesc.text))
		{
			m_fFlashTimer -= Time.deltaTime;
			if (m_fFlashTimer <= 0f)
			{
				LotteryResultDesc.gameObject.SetActive(!LotteryResultDesc.gameObject.activeSelf);
				m_fFlashTimer = 0.5f;
			}
		}
	}

	private void FirstsetResultTxt(bool _childWin)
	{
		// Prompts the child to draw when the child won, otherwise the parents.
		string str = ((!_childWin) ? "请爸爸妈妈抽奖" : "请宝贝抽奖");
		LotteryResultDesc.SetText(str);
		m_fFlashTimer = 0.5f;
		LotteryResultDesc.gameObject.SetActive(true);
		MusicController.m_pIns.PlayMusicByIndex(7);
	}

	private void setResultTxt(string _str)
	{
		LotteryResultDesc.SetText(_str);
		m_fFlashTimer = 0.5f;
		LotteryResultDesc.gameObject.SetActive(true);
	}

	private void Awake()
	{
		m_pIns = this;
		QzSlotAS = base.gameObject.GetComponent<AudioSource>();
	}

	public QZItem GetQZItem(string _desc)
	{
		QZItem qZItem = null;
		if (cacheItemLst != null && cacheItemLst.Count > 0)
		{
			qZItem = cacheItemLst[0];
			cacheItemLst.RemoveAt(0);
		}
		else
		{
			// Pooled entries are used first; DecObj is cloned only when the pool is empty.
			qZItem = Object.Instantiate(DecObj, Vector3.zero, Quaternion.identity);
		}
		qZItem.gameObject.SetActive(true);
		qZItem.transform.parent = SlotRoot.transform;
		qZItem.transform.localPosition = Vector3.zero;
		qZItem.transform.localScale = Vector3.one;
		qZItem.InitItemDec(_desc);
		return qZItem;
	}

	public void ResetQZItem()
	{
		while (item.Count > 0)
		{
			item[0].gameObject.SetActive(false);
			cacheItemLst.Add(item[0]);
			item.RemoveAt(0);
		}
	}

	public void StartScroll(bool _childWin)
	{
		// curIsRunning is cleared only here and set by Move, so each StartScroll allows one spin.
		curIsRunning = false;
		if (_childWin)
		{
			Descinfo = ChildDescinfo;
			SlotProMap = ChildSlotProMap;
		}
		else
		{
			Descinfo = ParentDescinfo;
			SlotProMap = ParentSlotProMap;
		}
		InitDate(_childWin);
	}

	private void InitDate(bool _childWin)
	{
		InitDesc();
		Layout();
		InitRewardList();
		FirstsetResultTxt(_childWin);
	}

	public void InitDesc()
	{
		for (int i = 0; i < Descinfo.Count; i++)
		{
			// Entries are appended, so item must be emptied by ResetQZItem before the next
			// StartScroll, or the reel grows beyond ten entries.
			item.Add(GetQZItem(Descinfo[i]));
		}
	}

	public void Layout()
	{
		int i = 0;
		int count = item.Count;
		while (i < count)
		{
			// Entry i sits at y = 108·i − 128, so entry 0 is at −128 and entry 9 is at 844.
			item[i].transform.localPosition = new Vector3(0f, spacing * i - 128, -81f);
			i++;
		}
	}

	public void InitRewardList()
	{
		for (int i = 0; i < rewardListLab.Length; i++)
		{
			// rewardListLab must not have more labels than Descinfo has entries (ten).
			rewardListLab[i].SetText(Descinfo[i]);
		}
	}

	public void Scroll()
	{
		if (!curIsRunning)
		{
			// The result is drawn before the spin starts, so Move already knows where to stop.
			resultNum = GetSlotResult();
			StartCoroutine(Move(resultNum));
			setResultTxt("正在抽奖");
			QzSlotAS.Stop();
			QzSlotAS.clip = SoundController.m_pIns.GetSoundClipByName("Rotation");
			QzSlotAS.loop = true;
			QzSlotAS.volume = AudioManager.m_pIns.m_SoundVolume;
			QzSlotAS.Play();
			StartBtnAnim.Play();
		}
	}

	private IEnumerator Move(int resultNum)
	{
		SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, 0f, SlotRoot.transform.localPosition.z);
		curIsRunning = true;
		while (true)
		{
			SlotRoot.transform.Translate(new Vector3(0f, slotSpeed * Time.deltaTime, 0f));
			// The reel jumps back to y 0 each time it passes below −744, and slotTimes counts
			// these wraps.
			if (SlotRoot.transform.localPosition.y < -744f)
			{
				SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, 0f, SlotRoot.transform.localPosition.z);
				slotTimes++;
				if (slotTimes >= 2)
				{
					// After the second wrap the reel creeps down at 300 units per second until it
					// reaches −resultNum·108, then snaps to (1 − resultNum)·108. This puts the
					// drawn entry at y −20 whatever the result: for resultNum 3, that is −216 +
					// (3·108 − 128) = −20.
					while (SlotRoot.transform.localPosition.y > (float)(-resultNum * spacing))
					{
						SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, SlotRoot.transform.localPosition.y + -300f * Time.deltaTime, SlotRoot.transform.localPosition.z);
						yield return new WaitForSeconds(0.001f);
					}
					SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, (float)((1 - resultNum) * spacing), SlotRoot.transform.localPosition.z);
					slotTimes = 0;
					break;
				}
			}
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		GetResult();
		setResultTxt("抽奖结束");
		MusicController.m_pIns.PlayMusicByIndex(6);
		QzSlotAS.Stop();
		AwardMask.color = new Color(AwardMask.color.r, AwardMask.color.g, AwardMask.color.b, 255f);
		// Invoke looks these methods up by name, so renaming resetAwardMask or ShowResult breaks
		// the delayed calls.
		Invoke("resetAwardMask", 0.5f);
		GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LOTTORY, false);
		obj.transform.parent = LottoryEffectRoot.transform;
		obj.transform.localPosition = Vector3.zero;
		Object.Destroy(obj, 1f);
		SoundController.m_pIns.PlaySoundByName("Pumping", false);
		Invoke("ShowResult", 2f);
	}

	private void resetAwardMask()
	{
		AwardMask.color = new Color(AwardMask.color.r, AwardMask.color.g, AwardMask.color.b, 0f);
	}

	private int GetSlotResult()
	{
		// Random.Range with ints excludes the upper bound, giving a value from 0 to 99.
		int randomRate = Random.Range(0, 100);
		return SlotProMap.GetResultByKey(randomRate);
	}

	public string GetResult()
	{
		return Descinfo[resultNum];
	}

	private void ShowResult()
	{
		ShowOrHideRewardList(true);
		QinZiPanelLogic.m_pIns.ShowLottoryResult(GetResult());
		ResetQZItem();
	}

	public void ShowOrHideRewardList(bool _reset = false)
	{
		// With _reset set, the call only closes an open list; without it, it toggles between open
		// and closed.
		if (_reset && !isShow)
		{
			return;
		}
		if (isShow)
		{
			RewardListTween.PlayReverse();
			ArrowUp.SetActive(true);
			ArrowDown.SetActive(false);
			isShow = false;
		}
		else
		{
			RewardListTween.PlayForward();
			ArrowUp.SetActive(false);
			ArrowDown.SetActive(true);
			isShow = true;
		}
	}
}
