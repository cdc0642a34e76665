/*
 * A frame type whose Finish adds nothing to the base behaviour.
 */
using UnityEngine;

public class StartGuideGame : BaseGameFrame.BaseGameFrame {


	public override void Finish()
	{
		base.Finish ();
	}
}
