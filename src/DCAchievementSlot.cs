/*
 * Component with empty Start and Update, adding no behavior when attached.
 */
using UnityEngine;

public class DCAchievementSlot : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
