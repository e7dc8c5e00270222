/*
 * Singleton holding a saved level, mode, sub-level order and drop-at-start flag.
 */
using UnityEngine;

public class SavedLevel : Singleton<SavedLevel> {


	public int savedLevel;
	public int savedMode;
    public int savedSubLevel = 1;
    public bool savedDropAtStart = true;

	protected SavedLevel() {}
}
