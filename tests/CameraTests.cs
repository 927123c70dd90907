/*
 * Drives the camera rig from the menu view into play, through a jump and through a shake. Each
 * case checks position, field of view or rotation after set run times. The expectation is that the
 * camera eases between views instead of snapping.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void MenuExitAndChaseCamerasEaseInTurn()
	{
		using var s = new Session();
		s.R.Run(0.1f);
		var cc = CameraCollection.P;
		Vector3 menu = GameManager.P.first_Cam.transform.position, exit = GameManager.P.exitCamera_Cp.transform.position;
		Assert.True(Vector3.Distance(cc.transform.position, menu) < 0.01f);
		s.R.Send("GameManager", "StartGame");
		s.R.Run(1.5f);
		// After 1.5 s the camera is more than 0.5 from both the menu point and the exit point, so
		// it is still on its way and has not jumped.
		Assert.True(Vector3.Distance(cc.transform.position, menu) > 0.5f && Vector3.Distance(cc.transform.position, exit) > 0.5f);
		s.R.Run(5);
		Assert.True(Vector3.Distance(cc.transform.position, CarCamera_Cntrl.P.transform.position) < 1);
		// On the chase view the field of view is expected to have narrowed below 59.
		Assert.True(cc.cam.fov < 59);
	}

	[Fact]
	public void JumpSwitchesTheChasePresetAndBack()
	{
		using var s = new Session().Play(4);
		var chase = CarCamera_Cntrl.P;
		float y = chase.offset.y;
		s.R.Key(KeyCode.Space);
		s.R.Run(0.6f);
		// While the car is in the air the chase camera uses preset 5 and a higher offset; one
		// second later it is back on preset 0.
		Assert.Equal(5, chase.indexViewData);
		Assert.True(chase.offset.y > y + 0.5f);
		s.R.Run(1);
		Assert.Equal(0, chase.indexViewData);
	}

	[Fact]
	public void ShakeTiltsTheCameraAndDiesDown()
	{
		using var s = new Session();
		s.R.Run(1);
		var cc = CameraCollection.P;
		var menu = GameManager.P.first_Cam.transform;
		cc.Shake(10);
		// Two shakes in a row still have to die away within the 4 s run below.
		cc.Shake(10);
		s.R.Run(0.1f);
		Assert.True(Quaternion.Angle(cc.transform.rotation, menu.rotation) > 1);
		s.R.Run(4);
		// Fully settled means within 0.01 degree of the menu camera's rotation.
		Assert.True(Quaternion.Angle(cc.transform.rotation, menu.rotation) < 0.01f);
	}
}
