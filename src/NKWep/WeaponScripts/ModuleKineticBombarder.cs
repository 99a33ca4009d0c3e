using UnityEngine;
using KSP.UI.Screens;
using BahaTurret;

namespace NorthKerbinMod
{
	//makes the part perform a variable nuclear detonation depending on its speed (faster = blastier)
	public class ModuleKineticBombarder : PartModule
	{
		//config paths
		//exposion effects
		[KSPField(isPersistant = false)]
		public string explModelPath = "North Kerbin Weaponry/effects/Explosion_KBW";
		[KSPField(isPersistant = false)]
		public string explModelAir = "North Kerbin Weaponry/effects/Explosion_KBW";
		[KSPField(isPersistant = false)]
		public string explModelSpace = "North Kerbin Weaponry/effects/Explosion_KBW";

		//explosion values
		//the radius at which the bomb's progressive explosion BEGINS
		[KSPField(isPersistant = false)]
		public float baseRadius = 1f;
		//the blast radius of the bomb on impact
		[KSPField(isPersistant = false)]
		public float baseBlastRadius = 5f;
		//the blast power of the bomb on impact
		[KSPField(isPersistant = false)]
		public float baseBlastPower = 5f;

		//detonation variables
		public bool hasDetonated = false;
		/// <summary>
		/// Set by CalculateBlast from the current speed, so a part at rest gives zero power and
		/// zero radius.
		/// </summary>
		public float blastRadius;
		public float blastPower;
		

		//calculates blast power and radius based on the current velocity
		public void CalculateBlast()
		{
			// Both values rise linearly with speed. For mass 2 at speed 300: power
			// 5*(0.5*2*30)=150 and radius 5*15=75.
			blastPower = baseBlastPower * (.5f * part.mass * (.1f * part.rb.velocity.magnitude));
			blastRadius = baseBlastRadius * (part.rb.velocity.magnitude * .05f);
			Debug.Log ("Blast Wickedness: " + blastPower);
		}

		public override void OnFixedUpdate()
		{
			// Keeps the blast values current each step. Detonate recomputes them anyway.
			CalculateBlast();
			Debug.Log ("Blast Wickedness: " + blastPower);
		}

		//sets a kill on destruction
		public override void OnStart (StartState state)
		{
			// Destruction, such as on impact, triggers the blast.
			part.OnJustAboutToBeDestroyed += Detonate;
			// Activates the part so OnFixedUpdate runs without staging.
			part.force_activate();
		}

		public void Detonate()
		{
			// Guards against a second call spawning another explosion.
			if (!hasDetonated)
			{
				CalculateBlast();

				//basic detonation details
				hasDetonated = true;
				// Raising the temperature above maxTemp makes the part fail from overheating if it
				// is still intact.
				if (part != null) { part.temperature = part.maxTemp + 100; }
				
				//the world's worst explosion radius stuff
				Vector3 position = transform.position + part.rb.velocity*Time.fixedDeltaTime;
				
				//explosion FX
				HarpExplosionFX.CreateNewProgressiveExplosion(position, baseRadius, blastRadius, blastPower, vessel, FlightGlobals.getUpAxis(), explModelPath, "BDArmory/Sounds/explode1");
			}
		}
	}
}
