/*
 * Serializable record of a background's name, group id, stage time and music name, set once by the
 * constructor and exposed only through read-only properties.
 */
using System;
using UnityEngine;

[Serializable]
public class BgData {
	[SerializeField] private string name;
	[SerializeField] private int groupId;
	[SerializeField] private StageTime time;
	[SerializeField] private string bgm;

	public BgData(string name, int groupId, StageTime time, string bgm) {
		this.name = name;
		this.groupId = groupId;
		this.time = time;
		this.bgm = bgm;
	}

	public string Name {
		get { return this.name; }
	}

	public int GroupId {
		get { return this.groupId; }
	}

	public StageTime Time {
		get { return this.time; }
	}

	public string Bgm {
		get { return this.bgm; }
	}
}
