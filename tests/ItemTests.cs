using System.Linq;
using UnityEngine;
using Xunit;

// Each item, taken from the item boxes on the start straight and used with the item button, on a
// rival put in its way. The rivals stop at the start, so only the player's items are about.
public class ItemTests : RaceTest
{
	[Fact]
	public void ASadFrogIsDroppedBehindAndSpinsOutTheKartThatRunsIntoIt()
	{
		SCR_vehicle rival = TakeItem(0, SCR_itemHandler.ITEM_FROG);
		Player.Tap(Option("item_"));
		RunUntil(() => Find<SCR_sadFrog>() != null, 1);
		SCR_sadFrog frog = Find<SCR_sadFrog>();
		Assert.True(Vector3.Dot(frog.transform.position - Kart.transform.position, Kart.transform.forward) < 0);

		Player.Run(0.5f);
		Assert.Equal(0, Kart.invulnerable);
		Move(rival, frog.transform.position);
		RunUntil(() => rival.invulnerable > 0, 0.5f);
		Assert.Equal(1, rival.invulnerable);
		Assert.True(frog == null);
	}

	[Fact]
	public void ALolFaceFliesAheadIntoTheKartInFront()
	{
		SCR_vehicle rival = TakeItem(2, SCR_itemHandler.ITEM_LOL);
		Move(rival, Kart.transform.position + Kart.transform.forward * 25);
		Player.Tap(Option("item_"));
		RunUntil(() => rival.invulnerable > 0, 1.5f);
		Assert.Equal(1, rival.invulnerable);
		Assert.Null(Find<SCR_projectile>());
	}

	[Fact]
	public void ASwipeDownThrowsTheLolFaceBehindAndDoesNothingWhilePausedOrWithNoItem()
	{
		SCR_vehicle rival = TakeItem(2, SCR_itemHandler.ITEM_LOL);
		// Another rival takes the lead, so the kart swipes from second place.
		Move(Rivals.First(), Kart.transform.position + Kart.transform.forward * 20);
		RunUntil(() => Kart.place == 1, 1);
		Assert.Equal(1, Kart.place);
		Player.Tap(Option("pause"));
		RunUntil(() => Time.timeScale == 0, 1);
		Player.Swipe(0, -1);
		Player.Tap(Option("pause"));
		RunUntil(() => Time.timeScale > 0, 1);
		Assert.Equal(SCR_itemHandler.ITEM_LOL, Kart.itemHandler.itemType);

		Player.Swipe(0, -1);
		RunUntil(() => Find<SCR_projectile>() != null, 1);
		SCR_projectile lol = Find<SCR_projectile>();
		Assert.True(Vector3.Dot(lol.transform.forward, Kart.transform.forward) < 0);
		Move(rival, lol.transform.position + lol.transform.forward * 10);
		RunUntil(() => rival.invulnerable > 0, 1);
		Assert.Equal(1, rival.invulnerable);
		Player.Swipe(0, 1);
		Player.Run(0.5f);
		Assert.Single(AnalyticsLog.Split('\n'), l => l == "Race:PowerUpUsed:LOL");
	}

	[Fact]
	public void APopTartCarriesTheKartFasterRammingKartsAsideForAWhile()
	{
		SCR_vehicle rival = TakeItem(6, SCR_itemHandler.ITEM_POPTART);
		Player.Tap(Option("item_"));
		RunUntil(() => Kart.popTartOn, 1);
		Assert.Equal(10, Kart.invulnerable);
		Assert.Equal(0.31f, Kart.driveSpeedMult[3]);

		Move(rival, Kart.transform.position + Kart.transform.forward);
		RunUntil(() => rival.invulnerable > 0, 0.5f);
		Assert.Equal(1, rival.invulnerable);
		Assert.Equal(10, Kart.invulnerable);

		RunUntil(() => !Kart.popTartOn, 7);
		Assert.False(Kart.popTartOn);
		Assert.Null(Find<SCR_popTart>());
	}

	[Fact]
	public void ANoobTubeFiresAGrenadeThatBlowsUpTheKartsWhereItLands()
	{
		SCR_vehicle rival = TakeItem(3, SCR_itemHandler.ITEM_NOOBTUBE);
		// Fired as the far straight begins, with its length of road ahead.
		Drive(() => Kart.transform.position.x > 45 && Kart.transform.position.z < 62, 15);
		Bring(rival, Kart.pathfinder.path[0]);
		Player.Tap(Option("item_"));
		RunUntil(() => Find<SCR_grenadeShell>() != null, 1);
		Vector3 landed = Vector3.zero;
		for (SCR_grenadeShell shell = Find<SCR_grenadeShell>(); shell != null; shell = Find<SCR_grenadeShell>())
		{
			landed = shell.transform.position;
			// The rival waits under the grenade, once it is clear of the kart that fired it.
			if (Vector3.Distance(landed, Kart.transform.position) > 15) Move(rival, new Vector3(landed.x, rival.transform.position.y, landed.z));
			Player.Run(0.05f);
		}
		// Ahead of the kart that fired it, which has driven on meanwhile.
		Assert.InRange(Vector3.Dot(landed - Kart.transform.position, Kart.transform.forward), 15, 80);
		Assert.Equal(1, rival.invulnerable);
		Assert.Equal(0, Kart.invulnerable);
	}

	// A race where every item box holds the item of that chance slot; the kart drives into the
	// boxes and its item button comes up. The rival is the one that started last.
	static SCR_vehicle TakeItem(int slot, int item)
	{
		Start(3);
		StartRace("VS Race");
		foreach (int[] place in SCR_itemHandler.itemChance)
		{
			for (int i = 0; i < place.Length; i++) place[i] = i < slot ? 0 : 100;
		}
		RunUntilGo();
		foreach (SCR_vehicle v in Rivals) v.controlOn = 0;
		Drive(() => Kart.itemHandler.itemType >= 0, 5);
		Assert.Equal(item, Kart.itemHandler.itemType);
		Drive(() => false, 0.3f);
		return Rivals.Last();
	}

	static T Find<T>() where T : Component
	{
		return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}
}
