// Stand-in for the Unity engine's MonoBehaviour, written for this project from the way the game calls it.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Player.StopCoroutines(this); }
	}
}
