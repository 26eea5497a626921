using UnityEngine;
using Xunit;

public class SmokeTests : World
{
	[Fact]
	public void HealthDiesFromDamage()
	{
		GameObject go = Obj("Enemy");
		HealthScript h = go.AddComponent<HealthScript>();
		h.healthBasic.health = 3;
		Activate(h);
		Host.Frame(2);
		h.Damage(1); h.Damage(5); Assert.Equal(1f, h.healthBasic.damage); Host.Frame(70); h.Damage(5);
		Host.Frame(2);
		Assert.True(h.healthBasic.isDead);
	}
}
