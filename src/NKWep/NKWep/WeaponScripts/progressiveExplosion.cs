using UnityEngine;
using BahaTurret;

namespace NorthKerbinMod
{
	//progressive explosion! (for see-worthy explosions)
	public class progressiveExplosion : MonoBehaviour
	{
		//explosion details
		public float radius;
		/// <summary>
		/// Each physics step adds 11 to baseRadius and takes 2 from power, with power never going
		/// below 0. With baseRadius 1 and radius 1000, the explosion lasts 91 steps.
		/// </summary>
		public float baseRadius;
		public float power;
		public Vector3 position;
		public Quaternion rotation;
		public Vessel sourceVessel;
		
		//for testing purposes
		public void Start()
		{
			Debug.Log("Script Started");
		}
		
		//methodology is pretty linear
		public void FixedUpdate()
		{
			//base explosion stuff (power is lessened because the explosion becomes larger)
			ExplosionFX.DoExplosionDamage(transform.position, power = Mathf.Max(power - 2f, 0f), 500f, baseRadius = baseRadius + 11, sourceVessel);
			
			//for testing
			Debug.Log ("THIS WORKS!!!");
			
			//this is the "progression" bit - the bomb moves outward until its reached its maximum radius
			if (baseRadius >= radius)
			{
				// The step's damage is already applied, so the last ring can reach up to 10 past
				// radius.
				gameObject.DestroyGameObject();
			}
		}
	}
}
