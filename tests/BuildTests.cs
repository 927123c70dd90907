/*
 * Checks that a pickup is in GameManager's actor list once the scene runs, and that it leaves the
 * list when destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void ActorsRegisterOnAwakeAndLeaveWhenDestroyed()
	{
		using var s = new Session();
		s.R.Run(0.1f);
		var pickup = Session.FindAll<Pickup>().First();
		Assert.Contains(pickup, GameManager.P.actors);
		Object.Destroy(pickup.gameObject);
		// Object.Destroy takes effect at the end of the frame, so a short run is needed before the
		// list and the null check can change.
		s.R.Run(0.02f);
		Assert.DoesNotContain(pickup, GameManager.P.actors);
		// Unity overloads == so that a destroyed object compares equal to null.
		Assert.True(pickup == null);
	}
}
