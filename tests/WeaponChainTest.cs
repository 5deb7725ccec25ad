using UnityEngine;
using Xunit;

public class WeaponChainTest : SceneTest
{
	[Fact]
	public void TheExampleWeaponHitsTheTargetUntilItDies()
	{
		BM_Health_System health = ExampleLevel.Build();
		GameObject target = health.gameObject;
		float before = health.CurrentHealth;
		for (int frame = 0; frame < 100 && health.CurrentHealth == before; frame++)
		{
			Host.RunFrame();
		}
		Assert.Equal(75, health.CurrentHealth);
		Host.Run(3);
		Assert.True(health.CurrentHealth <= 0);
		Assert.Equal(1, Lines("sound: Death1"));
		Assert.Equal(3, Lines("sound: Hurt1"));
		Assert.True(target == null);
	}
}
