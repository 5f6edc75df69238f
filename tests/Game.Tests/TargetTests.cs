/*
 * Shoots each kind of target in a running round and checks the points in Host.Points, the target's
 * removal or state, the sprite animation index, collider and renderer flags, and particle lines in
 * Host.Output. The movement tests place an object just inside its bound and expect it to be gone
 * within 0.1 to 0.2 s. The spawner tests read spawned clones from Engine.Objects and check their
 * position, layer and points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The ShootableBehaviours, the moving targets and the spawners.</summary>
public class TargetTests
{
	[Theory]
	[InlineData("easterScene", "Egg1", "EggParticles")]
	[InlineData("easterScene", "Apple", "AppleParticles")]
	[InlineData("mainScene", "Coconut", "CoconutParticles")]
	[InlineData("mainScene", "Gold", "GoldParticles")]
	[InlineData("christmasScene", "Present1", "GiftParticles")]
	[InlineData("easterScene", "Balloon", null)]
	[InlineData("easterScene", "Bird(Clone)", "BirdParticles")]
	[InlineData("easterScene", "Mole(Clone)", "BirdParticles")]
	[InlineData("mainScene", "Surfer(Clone)", "BirdParticles")]
	[InlineData("jungleScene", "Fruit(Clone)", "BaubleParticles")]
	public void One_hit_targets_score_and_vanish(string scene, string target, string particles)
	{
		using var host = Host.Round(scene);
		// The name is read before the tap, because the tap removes the object.
		GameObject go = host.WaitFor(target);
		string name = go.name;
		host.Tap(go);
		// go still holds its reference, so removal is checked with the GameObject's == null rather
		// than Assert.Null.
		Assert.True(go == null);
		Assert.True(Host.Points > 0);
		// With no named effect, the expected particles come from the name with "(Clone)" replaced
		// by "Particles"; for example, "X(Clone)" would expect "XParticles".
		Assert.Contains("particles " + (particles ?? name.Replace("(Clone)", "Particles")), host.Output);
	}

	[Theory]
	[InlineData("easterScene", "Bees")]
	[InlineData("mainScene", "Shark(Clone)")]
	public void Bees_and_sharks_stay_and_score_every_hit(string scene, string target)
	{
		using var host = Host.Round(scene);
		GameObject go = host.WaitFor(target);
		host.Tap(go);
		int points = Host.Points;
		host.Tap(go);
		Assert.True(points > 0);
		// Both taps score the same, so the total is twice the first.
		Assert.Equal(2 * points, Host.Points);
		Assert.True(go != null);
	}

	[Theory]
	[InlineData("easterScene", "Flower", 25)]
	[InlineData("mainScene", "Sun", 50)]
	[InlineData("christmasScene", "Snowman", 25)]
	public void Flower_moon_and_snowman_stay_shot_with_their_collider_off(string scene, string target, int points)
	{
		using var host = Host.Round(scene);
		host.Tap(target);
		Assert.Equal(points, Host.Points);
		// A hit switches the sprite to animation 1 and turns the collider off; 1.2 s later only
		// the snowman's collider is on again.
		Assert.Equal(1, Host.Get<PackedSprite>(target).CurAnimIndex);
		Assert.False(Host.Find(target).collider.enabled);
		host.Wait(1.2f);
		Assert.Equal(target == "Snowman", Host.Find(target).collider.enabled);
	}

	[Fact]
	public void A_barrels_pile_plays_a_hit_animation_a_life_and_goes_with_the_last()
	{
		using var host = Host.Round("mainScene");
		for (int hit = 1; hit <= 3; hit++)
		{
			host.Tap("BarrelsPile1");
			// The first three hits move the pile's animation to 1, 2 and 3. The fourth removes the
			// pile, for 100 points in total and a counted-hit count of 16.
			Assert.Equal(hit, Host.Get<PackedSprite>("BarrelsPile1").CurAnimIndex);
		}
		host.Tap("BarrelsPile1");
		Assert.Null(Host.Find("BarrelsPile1"));
		Assert.Equal(100, Host.Points);
		Assert.Equal(16, Host.Manager._eggsLeft);
	}

	[Theory]
	[InlineData("easterScene", "BossChicken", 40)]
	[InlineData("mainScene", "BossShip", 100)]
	public void Bosses_count_down_five_lives(string scene, string boss, int points)
	{
		using var host = Host.Round(scene);
		// Both levels enable their boss through the EnableBossChicken coroutine, and the 2.2 s
		// wait gives it time to appear.
		Host.Manager.StartCoroutine("EnableBossChicken");
		host.Wait(2.2f);
		for (int hit = 1; hit <= 4; hit++) host.Tap(boss);
		Assert.NotNull(Host.Find(boss));
		if (boss == "BossChicken") Assert.Equal("dead1", Host.Get<PackedSprite>(boss).GetCurAnim().name);
		host.Tap(boss);
		Assert.Null(Host.Find(boss));
		// Five hits at 40 give 200 for the chicken; five at 100 give 500 for the ship.
		Assert.Equal(5 * points, Host.Points);
	}

	[Fact]
	public void StepSide_pops_in_hides_when_shot_or_when_its_animation_ends()
	{
		using var host = Host.Round("easterScene");
		GameObject step = Host.Find("StepSide");
		Assert.False(step.renderer.enabled);
		host.WaitFor("StepSide", 25f);
		Assert.True(step.renderer.enabled);
		host.Tap("StepSide");
		Assert.Equal(50, Host.Points);
		Assert.False(step.renderer.enabled || step.collider.enabled);
		host.WaitFor("StepSide", 25f);
		// When it is not shot, its collider is off again 2.1 s after it shows.
		host.Wait(2.1f);
		Assert.False(step.collider.enabled);
	}

	[Fact]
	public void The_bauble_and_the_liane_ignore_hits()
	{
		using var host = Host.Round("christmasScene");
		host.Tap("Bauble");
		Assert.NotNull(Host.Find("Bauble"));
		host.Dispose();
		using var jungle = Host.Round("jungleScene");
		GameObject liane = Host.Find("Liane");
		while (liane.collider.enabled) jungle.Wait(1f / 30f);
		jungle.WaitFor("Liane");
		jungle.Tap(liane);
		Assert.True(liane.collider.enabled);
		Assert.Equal(0, Host.Points);
		jungle.Wait(3.1f);
		Assert.False(liane.renderer.enabled);
	}

	[Fact]
	public void Birds_fly_a_sine_around_their_start_height_and_leave_at_their_bound()
	{
		using var host = Host.Round("easterScene");
		GameObject bird = host.WaitFor("Bird(Clone)");
		BirdBehaviour behaviour = bird.GetComponent<BirdBehaviour>();
		// Since y = startY + sin(x / 20) × 5, removing the sine term recovers the start height; at
		// x 40 that term is sin(2) × 5 ≈ 4.55.
		float startY = bird.transform.position.y - Mathf.Sin(bird.transform.position.x / 20) * 5;
		float x = bird.transform.position.x;
		host.Wait(1f);
		Vector3 p = bird.transform.position;
		Assert.Equal(behaviour._mirrored, p.x > x);
		Assert.Equal(startY + Mathf.Sin(p.x / 20) * 5, p.y, 2);
		// A bird placed at the exit bound for its direction, _maxX when mirrored and _minX
		// otherwise, is removed within 0.1 s.
		bird.transform.position = new Vector3(behaviour._mirrored ? behaviour._maxX : behaviour._minX, p.y, p.z);
		host.Wait(0.1f);
		Assert.True(bird == null);
	}

	[Fact]
	public void Balloons_rise_until_they_leave_the_top()
	{
		using var host = Host.Round("easterScene");
		GameObject balloon = host.WaitFor("Balloon");
		float y = balloon.transform.position.y;
		host.Wait(1f);
		// A balloon rises 6 to 10 units in a second; at y 109.9 it is gone within 0.1 s.
		Assert.InRange(balloon.transform.position.y - y, 6f, 10f);
		balloon.transform.position = new Vector3(0, 109.9f, 100);
		host.Wait(0.1f);
		Assert.True(balloon == null);
	}

	[Fact]
	public void Santa_crosses_dropping_falling_gifts_and_leaves_past_his_end()
	{
		using var host = Host.Round("christmasScene");
		Host.Manager._bossChicken.SetActiveRecursively(true);
		GameObject santa = Host.Find("SantaKlaus");
		// Santa starts at x -100. Within 2.1 s a gift has dropped; it falls and is gone 3.5 s
		// after it was found, and Santa leaves about 16 s later.
		Assert.Equal(-100f, santa.transform.position.x);
		host.Wait(2.1f);
		GameObject gift = Engine.Objects.First(o => o.name == "Gift(Clone)");
		float y = gift.transform.position.y;
		host.Wait(0.5f);
		Assert.True(gift.transform.position.y < y);
		host.Wait(3f);
		Assert.True(gift == null);
		host.Wait(16f);
		Assert.Null(Host.Find("SantaKlaus"));
	}

	[Theory]
	[InlineData("mainScene", "SharkSpawner", "Shark(Clone)")]
	[InlineData("mainScene", "SurferSpawner", "Surfer(Clone)")]
	[InlineData("mainScene", "BirdSpawner", "Seagull(Clone)")]
	public void Better_spawners_spawn_on_an_area_edge_with_its_points_and_crossers_leave_at_their_bound(string scene, string spawner, string clone)
	{
		using var host = new Host(scene);
		// A fresh Host, not a round, is used; one 30 fps frame is enough for each spawner to have
		// placed its clone.
		host.Wait(1f / 30f);
		GameObject go = Engine.Objects.First(o => o.name == clone);
		Vector3 p = go.transform.position;
		// The source area is the one whose center lies 100 units to either side of the clone,
		// because spawns sit on an area's edge. The clone's height must match the area within 5.
		BetterSpawnerArea area = Host.Get<BetterSpawnerBehaviour>(spawner)._spawningAreas.First(a => System.Math.Abs(System.Math.Abs(a.transform.position.x - p.x) - 100) < 0.01);
		Assert.InRange(p.y - area.transform.position.y, -5f, 5f);
		// dynamic reaches _points and _mirrored on whichever ShootableBehaviour subtype the clone
		// carries.
		dynamic target = go.GetComponents<ShootableBehaviour>()[0];
		Assert.Equal(area._points, (int)target._points);
		bool mirrored = target._mirrored;
		// A mirrored clone is turned 180 degrees about y, so its y angle is above 179.
		Assert.Equal(mirrored, go.transform.rotation.eulerAngles.y > 179);
		// Placing it at +249.9 if mirrored and -249.9 otherwise, just short of 250, removes it
		// within 0.2 s.
		go.transform.position = new Vector3(mirrored ? 249.9f : -249.9f, p.y, p.z);
		host.Wait(0.2f);
		Assert.True(go == null);
	}

	[Fact]
	public void Bird_spawner_puts_birds_on_three_layers_with_points_by_layer()
	{
		using var host = Host.Round("easterScene");
		host.Wait(30f);
		var birds = Engine.Objects.Where(o => o.name == "Bird(Clone)").Select(o => o.GetComponent<BirdBehaviour>()).ToList();
		Assert.NotEmpty(birds);
		foreach (BirdBehaviour bird in birds)
		{
			float z = bird.transform.position.z;
			// Each layer gives its own points: z 90 gives 50, 130 gives 100 and 170 gives 150.
			Assert.Equal(z == 90 ? 50 : z == 130 ? 100 : 150, bird._points);
			Assert.Contains(z, new[] { 90f, 130f, 170f });
		}
	}

	[Fact]
	public void Balloon_and_front_spawners_spawn_within_their_ranges()
	{
		using var host = Host.Round("easterScene");
		host.Wait(10f);
		// && binds tighter than ||, so the filter takes balloon clones and moles.
		foreach (GameObject go in Engine.Objects.Where(o => o.name.StartsWith("Balloon") && o.name.EndsWith("(Clone)") || o.name == "Mole(Clone)"))
		{
			Vector3 p = go.transform.position;
			// Moles sit at y -33 with z from 60 to 90; balloons sit at z from 90 to 120 and are
			// worth 100 points.
			if (go.name == "Mole(Clone)") Assert.True(p.y == -33 && p.z >= 60 && p.z <= 90);
			else Assert.True(p.z >= 90 && p.z <= 120 && go.GetComponent<BalloonBehaviour>()._points == 100);
		}
	}
}
