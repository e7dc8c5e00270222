/*
 * Adds fifteen levels to the manager; stage num holds levels num*15+1 to num*15+15.
 */
using UnityEngine;

public class TPStage : MonoBehaviour {

	MaptoolManager manager;

	public TPStage(int num) {
		manager = Singleton<MaptoolManager>.Instance;

		for (int i = 0; i < 15; i++) {
			TPLevel tmplevel = new TPLevel (num * 15 + 1 + i);
			manager.totalLevel.Add (tmplevel);
		}
	}

}
