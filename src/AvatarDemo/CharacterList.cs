/*
 * Collects every Animator under this object, including inactive ones, when the component wakes.
 */
using UnityEngine;

namespace JALVIVIK.AvatarDemo
{
    public class CharacterList : MonoBehaviour 
	{
		private Animator[] animators;

		public Animator[] Animators {
			get {
				return animators;
			}
			// The setter copies into an array sized on first use.
			set {
				if(animators==null){
					animators=new Animator[value.Length];
				}
				System.Array.Copy(value,animators,value.Length);
			}
		}

		void Awake()
		{
			Animators = this.gameObject.GetComponentsInChildren<Animator>(true);
		}
	}
}
