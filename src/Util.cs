/// <summary>
/// Small maths helpers shared by the car, its riders and the boss riders.
/// </summary>
public static class Util
{
	/// <summary>
	/// One step of a damped spring: the velocity gains the gap to the target times strength and
	/// loses the damping share, then moves the value.
	/// </summary>
	public static float Spring(float current, float target, float strength, float damping, ref float velocity)
	{
		velocity = (velocity + (target - current) * strength) * (1 - damping);
		return current + velocity;
	}
}
