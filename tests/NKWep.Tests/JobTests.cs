using System.Linq;
using UnityEngine;
using BahaTurret;
using NorthKerbinMod;
using Xunit;

//the engine stand-in is static: the tests run one at a time, each in an empty world
public class JobTests
{
	const string explosion = "North Kerbin Weaponry/effects/Explosion_KBW";
	static Vector3 origin = new Vector3(0, 0, 0);

	public JobTests()
	{
		Engine.Clear();
		foreach (string url in new[] { explosion, "North Kerbin Weaponry/effects/fire_basic", "ground", "air", "space" })
		{
			GameObject model = new GameObject(url);
			model.AddComponent<KSPParticleEmitter>();
			// GameDatabase.Instance outlives Engine.Clear, so each url gets a model from the new
			// world; being inactive, these originals are skipped by FindObjectsOfType, so Single
			// sees only placed copies.
			model.SetActive(false);
			GameDatabase.Instance.models[url] = model;
		}
	}

	static Part Build(float x, float y = 0)
	{
		GameObject g = new GameObject();
		g.transform.position = new Vector3(x, y, 0);
		return g.AddComponent<Part>();
	}

	static void Run(int steps)
	{
		for (int i = 0; i < steps; i++) Engine.FixedStep();
	}

	static bool Alive(Part p)
	{
		return Object.FindObjectsOfType<Part>().Contains(p);
	}

	static ModuleNuclearExplosive Nuke(float y, bool napalm)
	{
		Part p = Build(0, y);
		p.gameObject.AddComponent<MissileLauncher>();
		ModuleNuclearExplosive nuke = p.gameObject.AddComponent<ModuleNuclearExplosive>();
		// These are the test's own urls, so the name of the placed effect shows which model was
		// chosen.
		nuke.explGroundPath = "ground";
		nuke.explAirPath = "air";
		nuke.explSpacePath = "space";
		nuke.usingNapalm = napalm;
		return nuke;
	}

	[Fact]
	public void NuclearExplosiveDetonatesOnceAfterItsArmTime()
	{
		ModuleNuclearExplosive nuke = Nuke(0, false);
		Part near = Build(500), edge = Build(950), far = Build(1500);
		Run(100);
		// At 2 s the part stays and no explosion exists; at about 6 s, two calls must give exactly
		// one explosion.
		nuke.DetonateAG(new KSPActionParam());
		Run(1);
		Assert.True(Alive(nuke.part));
		Assert.Empty(Object.FindObjectsOfType<progressiveExplosion>());
		Run(200);
		nuke.DetonateAG(new KSPActionParam());
		nuke.DetonateAG(new KSPActionParam());
		Run(1);
		Assert.False(Alive(nuke.part));
		Assert.Single(Object.FindObjectsOfType<progressiveExplosion>());
		Run(100);
		Assert.False(Alive(near));
		Assert.True(edge.rb.velocity.x >= 0);
		Assert.Equal(0, far.temperature);
	}

	[Theory]
	[InlineData(0, false, "ground")]
	[InlineData(1000, true, "air")]
	[InlineData(80000, false, "space")]
	public void AltitudePicksTheModelAndUsingNapalmTheFire(float altitude, bool napalm, string model)
	{
		ModuleNuclearExplosive nuke = Nuke(altitude, napalm);
		// This is 5.2 s in; the altitude is the part's y, as Vessel.PQSAltitude reads it.
		Run(260);
		nuke.Detonate();
		Assert.Equal(model, Object.FindObjectsOfType<ExplosionFX>().Single().gameObject.name);
		Assert.Equal(napalm ? 1 : 0, Object.FindObjectsOfType<FireFunction>().Length);
	}

	[Fact]
	public void NapalmFireHeatsWithinItsRadiusUntilItsTime()
	{
		Part near = Build(50), far = Build(150);
		HarpExplosionFX.CreateNewNapalmFire(origin, 100, 25, 10, null, FlightGlobals.getUpAxis(), "North Kerbin Weaponry/effects/fire_basic");
		Run(1);
		// 12.5 is 25 × (1 − 50/100), the falloff DoExplosionDamage gives halfway across 100 m; the
		// part at 150 m is outside.
		Assert.Equal(12.5f, near.temperature, 3);
		Assert.Equal(0, far.temperature);
		Assert.True(Object.FindObjectsOfType<KSPParticleEmitter>().Single(e => e.gameObject.active).emit);
		Run(495);
		Assert.Single(Object.FindObjectsOfType<FireFunction>());
		// The fire is present after 496 steps (9.92 s) and gone, with its emitter, after 506 steps
		// (10.12 s).
		Run(10);
		Assert.Empty(Object.FindObjectsOfType<FireFunction>());
		Assert.Empty(Object.FindObjectsOfType<KSPParticleEmitter>());
	}

	[Fact]
	public void KineticBombarderBlastsByItsSpeedWhenItCrashes()
	{
		Part bomber = Build(0), near = Build(100), far = Build(300);
		ModuleKineticBombarder kinetic = bomber.gameObject.AddComponent<ModuleKineticBombarder>();
		bomber.rb.velocity = new Vector3(0, -800, 0);
		Run(1);
		// A speed of 800 m/s is expected to give power and radius 200; the part at 300 m is beyond
		// that radius and stays cold.
		Assert.Equal((200f, 200f), (kinetic.blastPower, kinetic.blastRadius));
		bomber.explode();
		Run(20);
		Assert.True(near.temperature > 0);
		Assert.Equal(0, far.temperature);
	}

	[Fact]
	public void ProgressiveExplosionGrowsUntilItsRadiusAndChainsExplosives()
	{
		Part near = Build(20), chained = Build(90), far = Build(150);
		// Any heat now makes Part.FixedUpdate explode the part, and as a falling bombarder it
		// starts the second explosion checked at the end.
		chained.maxTemp = 1;
		chained.gameObject.AddComponent<ModuleKineticBombarder>();
		chained.rb.velocity = new Vector3(0, -800, 0);
		HarpExplosionFX.CreateNewProgressiveExplosion(origin, 1, 100, 50, null, FlightGlobals.getUpAxis(), explosion, "none");
		Assert.True(Object.FindObjectsOfType<KSPParticleEmitter>().Single(e => e.gameObject.active).emit);
		Run(1);
		Assert.Equal(0, near.temperature);
		Run(1);
		// This fits DoExplosionDamage with heat 500, power 46 and radius 23: share = 1 − 20/23,
		// and the push on a part 20 m along x is 46 × share.
		Assert.Equal(500 * (1 - 20f / 23), near.temperature, 3);
		Assert.Equal(46 * (1 - 20f / 23), near.rb.velocity.x, 3);
		Run(6);
		Assert.True(Alive(chained));
		Assert.Single(Object.FindObjectsOfType<progressiveExplosion>());
		Run(1);
		Assert.Empty(Object.FindObjectsOfType<progressiveExplosion>());
		Assert.Equal(0, far.temperature);
		Run(1);
		Assert.False(Alive(chained));
		Assert.Single(Object.FindObjectsOfType<progressiveExplosion>());
	}

	[Theory]
	[InlineData(5, 4, 1000, 9999)]
	[InlineData(6, 50, 5000, 0)]
	public void SmallPowerHasAShortAudioRange(float power, float min, float max, int priority)
	{
		HarpExplosionFX.CreateNewProgressiveExplosion(origin, 1, 100, power, null, FlightGlobals.getUpAxis(), explosion, "none");
		AudioSource audio = Object.FindObjectsOfType<ExplosionFX>().Single().audioSource;
		Assert.Equal((min, max, priority), (audio.minDistance, audio.maxDistance, audio.priority));
	}

	[Fact]
	public void ArmourSetsMassCrashToleranceAndMaxTemp()
	{
		Part armoured = Build(0), heavier = Build(10);
		armoured.gameObject.AddComponent<HarpArmor>().baseMass = 2;
		heavier.gameObject.AddComponent<HarpArmor>().partArmor = 100;
		// One step runs Part.Start, which starts HarpArmor and replaces the part defaults of mass
		// 1, crash tolerance 10 and max temperature 2000.
		Run(1);
		Assert.Equal((3.25f, 162.5f, 5500f), (armoured.mass, armoured.crashTolerance, armoured.maxTemp));
		Assert.Equal((2.5f, 250f, 10500f), (heavier.mass, heavier.crashTolerance, heavier.maxTemp));
	}
}
