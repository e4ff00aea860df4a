// Stands in for the TalkingData analytics SDK's config asset (ProjectConfig/TalkingDataConfig): it records nothing anyone reads.
using System.Collections.Generic;
using UnityEngine;

public class TalkingDataSO : ScriptableObject, ITalkingData
{
	public void InitTalkingData(DB_ENV _dbEnv, string _channelID) { }

	public void PauseApplication(bool _pause) { }

	public void QuitApplication() { }

	public void ClickIAP(PayItem _payItem) { }

	public void FinishIAP(PayItem _payItem, bool _success) { }

	public void OnEvent(string _eventId, Dictionary<string, string> _attributes, string _collectionVersion) { }
}
