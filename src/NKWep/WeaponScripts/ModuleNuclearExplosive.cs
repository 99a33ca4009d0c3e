using UnityEngine;
using KSP.UI.Screens;
using BahaTurret;

namespace NorthKerbinMod
{
	/// <summary>
	/// Detonates once, either when destroyed or from the action group, and only after armTime. The
	/// explosion model is chosen by altitude.
	/// </summary>
	public class ModuleNuclearExplosive : PartModule
	{
		//config paths
		//exposion effect
		[KSPField(isPersistant = false)]
		public string explGroundPath = "North Kerbin Weaponry/effects/Explosion_KBW";
		[KSPField(isPersistant = false)]
		public string explAirPath = "North Kerbin Weaponry/effects/Explosion_KBW";
		[KSPField(isPersistant = false)]
		public string explSpacePath = "North Kerbin Weaponry/effects/Explosion_KBW";
		[KSPField(isPersistant = false)]
		public string explSoundPath = "North Kerbin Weaponry/sounds/explosion_MOAB";
		[KSPField(isPersistant = false)]
		public string fireModelPath = "North Kerbin Weaponry/effects/fire_basic";
		
		//explosion values
		//the radius at which the bomb's progressive explosion BEGINS
		[KSPField(isPersistant = false)]
		public float baseRadius = 1f;
		//the blast radius of damage from the explosion effect
		[KSPField(isPersistant = false)]
		public float blastRadius = 1000f;
		//the blast power of the bomb
		[KSPField(isPersistant = false)]
		public float blastPower = 100f;

		//napalm values
		[KSPField(isPersistant = false)]
		public bool usingNapalm = false;
		[KSPField(isPersistant = false)]
		public float flameRadius = 100f;
		[KSPField(isPersistant = false)]
		public float flamePower = 25f;
		[KSPField(isPersistant = false)]
		public float flameTime = 10f;
		/// <summary>
		/// Persisted and editable in flight and in the editor. Detonate does nothing until
		/// weapon.timeFired reaches this value.
		/// </summary>
		[KSPField(isPersistant = true, guiActive = true, guiActiveEditor = true, guiName = "Arm Time")]
		[UI_FloatRange(minValue = 5f, maxValue = 30f, stepIncrement = 1f)]
		private float armTime = 5f;

		//detonation variables
		private bool hasDetonated = false;
		/// <summary>
		/// Set in OnInitialize from a MissileLauncher on the same object; Detonate reads its
		/// timeFired.
		/// </summary>
		private MissileLauncher weapon = null;

		//detonate action
		[KSPAction("Detonate")]
		public void DetonateAG(KSPActionParam param)
		{
			Detonate();
		}

		//sets a kill on destruction
		public override void OnStart (StartState state)
		{
			// If the part is destroyed before the arm time, there is no blast, because Detonate
			// returns without acting.
			part.OnJustAboutToBeDestroyed += Detonate;
			part.force_activate();
		}

		//finds the weapon given
		public override void OnInitialize()
		{
			weapon = GetComponent<MissileLauncher>();
		}

		//detonate the nuclear explosion!
		public void Detonate()
		{
			//only once the arm time has been reached
			if (!hasDetonated && weapon.timeFired >= armTime)
			{
				//basic detonation details
				hasDetonated = true;
				// Overheating ends the part if it is still intact.
				if (part != null) { part.temperature = part.maxTemp + 100; }
				
				//the world's worst explosion radius stuff
				Vector3 position = transform.position + part.rb.velocity*Time.fixedDeltaTime;

				//napalm option
				if (usingNapalm)
				{
					// The napalm fire is added alongside the blast below, not in place of it.
					HarpExplosionFX.CreateNewNapalmFire(position, flameRadius, flamePower, flameTime, vessel, FlightGlobals.getUpAxis(), fireModelPath);
				}
				
				//ground FX
				if(part.vessel.PQSAltitude() < 500f)
				{
					// A PQSAltitude under 500 uses the ground model.
					HarpExplosionFX.CreateNewProgressiveExplosion(position, baseRadius, blastRadius, blastPower, vessel, FlightGlobals.getUpAxis(), explGroundPath, "BDArmory/Sounds/explode1");
				}
				//atmosphere FX
				else if(part.vessel.PQSAltitude() >= 500f && part.vessel.PQSAltitude() < 70000f)
				{
					// From 500 up to 70000 the air model is used; the lower bound repeats the
					// first check.
					HarpExplosionFX.CreateNewProgressiveExplosion(position, baseRadius, blastRadius, blastPower, vessel, FlightGlobals.getUpAxis(), explAirPath, "BDArmory/Sounds/explode1");
				}
				//space FX
				else
				{
					// At 70000 and above the space model is used; all three cases use the same
					// sound.
					HarpExplosionFX.CreateNewProgressiveExplosion(position, baseRadius, blastRadius, blastPower, vessel, FlightGlobals.getUpAxis(), explSpacePath, "BDArmory/Sounds/explode1");
				}
			}
		}
	}
}
