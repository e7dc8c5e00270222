/*
 * Holds shared delete, swap and drop speed values on one singleton instance.
 */
using UnityEngine;

public class PublishSetting : Singleton<PublishSetting>
{
	public float deleteSpeed = 0.1f;
	public float swapSpeed = 0.17f;
	public float dropSpeed = 12f;

	protected PublishSetting(){}
}
