//does KSP's part: loads placeholder art, builds parts, triggers what the game triggers and runs fixed steps
using System;
using System.Linq;
using UnityEngine;
using BahaTurret;
using NorthKerbinMod;
using Object = UnityEngine.Object;

class Program
{
	/// <summary>
	/// A null vessel makes Part.Start give the part a Vessel of its own, whose altitude is the
	/// part's y.
	/// </summary>
	static Part Build(string name, float x, float y, Vessel vessel)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		Part p = g.AddComponent<Part>();
		p.vessel = vessel;
		return p;
	}

	/// <summary>
	/// Each step advances game time by 0.02 s, so 100 steps are 2 s.
	/// </summary>
	static void Run(int steps)
	{
		for (int i = 0; i < steps; i++) Engine.FixedStep();
	}

	static void Main()
	{
		//blank placeholders for the mod's missing art
		foreach (string url in new[] { "North Kerbin Weaponry/effects/Explosion_KBW", "North Kerbin Weaponry/effects/fire_basic" })
		{
			GameObject model = new GameObject(url);
			model.AddComponent<KSPParticleEmitter>();
			// Inactive, so FindObjectsOfType leaves the stored originals out of the listings at
			// the end.
			model.SetActive(false);
			GameDatabase.Instance.models[url] = model;
		}

		//a vessel of targets, one armoured, and a nuclear explosive with napalm
		Vessel targets = new GameObject("targets").AddComponent<Vessel>();
		Part[] parts = { Build("target at 50 m", 50, 0, targets), Build("armoured target at 900 m", 900, 0, targets), Build("target at 2000 m", 2000, 0, targets), Build("target at 3100 m", 3100, 0, targets) };
		parts[1].gameObject.AddComponent<HarpArmor>().baseMass = 2;
		Part nuke = Build("nuclear explosive", 0, 0, null);
		nuke.gameObject.AddComponent<MissileLauncher>();
		ModuleNuclearExplosive explosive = nuke.gameObject.AddComponent<ModuleNuclearExplosive>();
		explosive.usingNapalm = true;
		// The first step runs each Part.Start, which starts the part's modules, so the armour's
		// values are in place before printing.
		Run(1);
		Console.WriteLine("armoured part: mass " + parts[1].mass + ", crash tolerance " + parts[1].crashTolerance + ", max temperature " + parts[1].maxTemp);

		//the Detonate action before and after the arm time, then a fast kinetic bombarder's crash
		Run(100);
		explosive.DetonateAG(new KSPActionParam());
		Console.WriteLine("detonate at 2 s: nuclear explosive still there: " + Object.FindObjectsOfType<Part>().Contains(nuke));
		Run(200);
		// About 6 s in now, 301 steps after the start.
		explosive.DetonateAG(new KSPActionParam());
		Run(100);
		Part bomber = Build("kinetic bombarder", 3000, 0, null);
		bomber.gameObject.AddComponent<ModuleKineticBombarder>();
		// Falling at 800 m/s; the tests expect blast power and radius 200 from this after one
		// step.
		bomber.rb.velocity = new Vector3(0, -800, 0);
		Run(1);
		// explode runs OnJustAboutToBeDestroyed, if set, and removes the object, as a crash would.
		bomber.explode();
		Run(50);

		// A part that is no longer found was removed from the world, for example by going over its
		// maxTemp.
		foreach (Part p in parts) Console.WriteLine(p.gameObject.name + ": temperature " + p.temperature + (Object.FindObjectsOfType<Part>().Contains(p) ? "" : ", destroyed"));
		foreach (KSPParticleEmitter e in Object.FindObjectsOfType<KSPParticleEmitter>()) Console.WriteLine("effect placed: " + e.gameObject.name + " at " + e.transform.position.x + " m, emitting " + e.emit);
		Console.WriteLine("fires burning: " + Object.FindObjectsOfType<FireFunction>().Length);
		// 10 s more.
		Run(500);
		Console.WriteLine("after flameTime: fires burning " + Object.FindObjectsOfType<FireFunction>().Length + ", effects placed " + Object.FindObjectsOfType<KSPParticleEmitter>().Length);
	}
}
