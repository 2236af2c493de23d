/*
 * Counts how often named rule sets occur. A rule matches when every one of its conditions is in
 * the given list, so a rule with no conditions matches any list. CountAppears adds each matching
 * rule's id to GameDataManager's statistics.
 */
using System.Collections.Generic;
using UnityEngine;

// 统计统计规则
[System.Serializable]
public class AppearStatisticsRule {
	public string id;
	public string name;
	public string[] conditions;

	public bool Match(string[] data) {
		return Match(new List<string>(data));
	}

	public bool Match(List<string> data) {
		foreach (string cond in conditions) {
			if (!data.Contains(cond)) {
				return false;
			}
		}

		return true;
	}
}

// 统计器
public class AppearStatistics : MonoBehaviour {
	[SerializeField]
	AppearStatisticsRule[] m_Rules;

	public AppearStatisticsRule[] rules {
		get {
			return m_Rules;
		}
		set {
			m_Rules = value;
		}
	}

	public void CountAppears(List<string> data) {
		foreach (AppearStatisticsRule rule in m_Rules) {
			if (rule.Match(data)) {
				HESingleton<GameDataManager>.Instance.statistics.AddExt(rule.id);
			}
		}
	}
}
