//replacement for BDArmory (namespace BahaTurret), a mod that can't be had here: written from this mod's callers, not from BDArmory
using UnityEngine;

namespace BahaTurret
{
	public class ExplosionFX : MonoBehaviour
	{
		public AudioClip exSound;
		public AudioSource audioSource;

		//every part within the radius is heated and pushed away, both less with distance
		public static void DoExplosionDamage(Vector3 position, float power, float heat, float radius, Vessel sourceVessel)
		{
			foreach (Part p in FindObjectsOfType<Part>())
			{
				Vector3 away = p.transform.position - position;
				float distance = away.magnitude;
				if (distance > radius) continue;
				float share = 1 - distance / radius;
				p.temperature += heat * share;
				if (distance > 0) p.rb.velocity = p.rb.velocity + away * (power * share / distance);
			}
		}
	}

	public static class VectorUtils
	{
		public static Vector3 GetUpDirection(Vector3 position)
		{
			return FlightGlobals.getUpAxis();
		}
	}

	public class ModuleWeapon : PartModule
	{
	}

	public class MissileLauncher : PartModule
	{
		//seconds since it was fired, that is since its part was activated
		public float timeFired;

		public override void OnFixedUpdate()
		{
			timeFired += Time.fixedDeltaTime;
		}
	}
}
