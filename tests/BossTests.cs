/*
 * Plays the DarkRoots boss fight by placing the player on each Peace Power pickup in turn. The
 * string Play.Run returns is searched for heart icons, and the boss's health, visibility and final
 * explosion are checked.
 */
using UnityEngine;
using Xunit;

public class BossTests {
	[Fact]
	public void EachPeacePowerShootsAHeartOffTheBossThatExplodesIntoTheCrystal() {
		Play.Start("DarkRoots");
		// Split yields one more piece than there are icons, hence the minus one; five full hearts
		// are expected.
		Assert.Equal(5, Play.Run("2").Split("[shadowHeartFull]").Length - 1);
		Vector3 start = Play.Find("Darkness").transform.position;
		Play.Put(5f, 0f);
		Play.Run("2");
		Assert.NotNull(Play.Find("Light Bullet(Clone)"));
		Assert.Equal(4, Engine.Objects().FindAll(o => o.name == "Peace Power").Count);
		Renderer boss = Play.Find("Darkness").GetComponent<Renderer>();
		Play.Run("130");
		Assert.Equal(4, DarknessTwo.health);
		Assert.Null(Play.Find("Light Bullet(Clone)"));
		Assert.False(boss.enabled);
		string screen = Play.Run("1");
		Assert.Contains("[shadowHeartEmpty]", screen);
		Assert.NotEqual(start, Play.Find("Darkness").transform.position);
		// x takes 9, 13, 17 and 21, which are the four pickups still counted above.
		for (int x = 9; x <= 21; x += 4) {
			Play.Put(x, 0f);
			Play.Run("2");
		}
		Play.Run("150");
		Assert.Equal(0, DarknessTwo.health);
		Assert.Null(Play.Find("Darkness"));
		Assert.NotNull(Play.Find("Explosion(Clone)"));
		Play.Put(Play.Find("Crystal").transform.position.x, Play.Find("Crystal").transform.position.y - 1f);
		Assert.Contains("[VictoryEnglish]", Play.Run("1"));
	}
}
