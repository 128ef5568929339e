/*
 * Defines a friends-screen part whose enter and close hooks do nothing.
 */
using UnityEngine;


public class fcUIM_Friend_FacebookFriendInvite : fcUIPart
{
	public override void ChangePart()
	{
	}

	public override void ClosePart()
	{

	}
}
