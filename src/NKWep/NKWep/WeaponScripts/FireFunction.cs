using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KSP.UI.Screens;
using BahaTurret;

namespace NorthKerbinMod
{
	//fire spawn for more napalm-y fire handling
	public class FireFunction : MonoBehaviour
	{
		//the heat of the explosion
		public float heat;
		//the radius of the explosion
		public float radius;
		//the time to stay alive
		public float time;
		//the cool-looking flame
		public GameObject fireFX;
		//the instigating craft
		public Vessel sourceVessel;
		
		//starts the fire
		public void Start()
		{
			// Start runs on the first frame after creation, so CreateNewNapalmFire has already
			// assigned fireFX by the time it is used here.
			fireFX.SetActive(true); //no longer invisible or "dormant"
			fireFX.GetComponent<KSPParticleEmitter>().emit = true; //starts the cool fire particles
			
			//kills this gameobject after "time" seconds
			StartCoroutine(die());
		}
		
		//the little kill script
		IEnumerator die()
		{
			yield return new WaitForSeconds(time); //waits for choice
			// Destroying this object also removes the child fire model, so the flames and the
			// per-step damage stop together after time seconds.
			gameObject.DestroyGameObject();
		}
		
		//damage handler
		public void FixedUpdate()
		{		
			//applies the fire's damage around it
			ExplosionFX.DoExplosionDamage(transform.position, 0, heat, radius, sourceVessel);
		}
	}
}
