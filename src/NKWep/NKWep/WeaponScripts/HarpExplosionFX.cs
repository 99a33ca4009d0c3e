using UnityEngine;
using KSP;
using BahaTurret;

namespace NorthKerbinMod
{
	/// <summary>
	/// Holds only static spawners; each builds standalone world objects and needs no instance of
	/// this class.
	/// </summary>
	public class HarpExplosionFX : ExplosionFX
	{
		//seperate napalm fire handler
		public static void CreateNewNapalmFire(Vector3 position, float radius, float heat, float time, Vessel sourceVessel, Vector3 direction, string fireModelPath)
		{
			GameObject fireModel = GameDatabase.Instance.GetModel(fireModelPath); //finds the fireball/fire model
			// Points the model's forward axis at local up.
			Quaternion rotation = Quaternion.LookRotation(VectorUtils.GetUpDirection(position)); //orients the fire along the local up direction
			
			// initializes the gameobject
			GameObject fireObject = new GameObject();
			fireObject.SetActive(true);

			//more pointless crap
			fireObject.transform.parent = null; //starts the parent in nothing
			fireObject.transform.position = position; //positions the parent at the fire
			
			//and finally, the napalm fire-damage script
			FireFunction fire = fireObject.AddComponent<FireFunction>(); //fire!
			fireObject.GetComponent<FireFunction>().enabled = true;

			//explosion stuff
			fire.radius = radius;
			fire.heat = heat;
			fire.time = time;
			fire.sourceVessel = sourceVessel;
			
			//and FX
			fire.fireFX = Instantiate (fireModel, position, rotation, fireObject.transform); //instantiates fire
		}

		//PROGRESSIVE EXPLOSION
		public static void CreateNewProgressiveExplosion(Vector3 position, float baseRadius, float radius, float power, Vessel sourceVessel, Vector3 direction, string explModelPath, string soundPath)
		{
			GameObject exploModel = GameDatabase.Instance.GetModel(explModelPath);//finds the explosion model on Unity
			AudioClip exploSound = GameDatabase.Instance.GetAudioClip(soundPath);
			
			Quaternion rotation = Quaternion.LookRotation(VectorUtils.GetUpDirection(position));
			
			// set up the gameobject
			GameObject expGameObject = new GameObject();
			expGameObject.SetActive(true);
			
			//more chicken scratch
			expGameObject.transform.parent = null;
			expGameObject.transform.position = position; //positions the parentless object in the world at the explosion
			
			//and finally, our explosion script
			progressiveExplosion progressive = expGameObject.AddComponent<progressiveExplosion>(); //explosion methodology based on the new script!
			expGameObject.GetComponent<progressiveExplosion>().enabled = true;
			
			//explosion details
			progressive.radius = radius;
			// The damage sphere starts at baseRadius and grows each physics step until it reaches
			// radius.
			progressive.baseRadius = baseRadius;
			progressive.power = power;
			progressive.rotation = rotation;
			progressive.position = position;
			progressive.sourceVessel = sourceVessel;
			Debug.Log ("Values Set");

			//VISUAL FX ARE NEXT
			GameObject exploObject = Instantiate (exploModel, position, rotation);
			exploObject.SetActive(true);

			ExplosionFX exploFX = exploObject.AddComponent<ExplosionFX>();
			exploFX.exSound = exploSound;
			exploFX.audioSource = exploObject.AddComponent<AudioSource>();
			// Large blasts can be heard from far away; power 5 or less narrows the range to 4 to
			// 1000 and sets a priority of 9999.
			exploFX.audioSource.minDistance = 50;
			exploFX.audioSource.maxDistance = 5000;
			if (power <= 5)
			{
				exploFX.audioSource.minDistance = 4;
				exploFX.audioSource.maxDistance = 1000;
				exploFX.audioSource.priority = 9999;
			}
			
			//because we don't have our other scripts to start them in this model at the moment
			KSPParticleEmitter[] pes = exploObject.GetComponentsInChildren<KSPParticleEmitter>();
			// Switches on every emitter in the model, nested ones included, since the model does
			// not start them itself.
			foreach (KSPParticleEmitter pe in pes)
			{
				pe.emit = true;
			}
		}
	}
}
