using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Base class for NGUI Actions
	/// </summary>
    [Tooltip("NGUI base action - don't use!")]
    public abstract class NguiFsmAction : FsmStateAction
    {
        protected GameObject _target;

		/// <summary>
		/// Checks if cached GameObject matches target
		/// </summary>
		/// <param name="target">The target object to compare to.</param>
		/// <returns>True if the target is not null</returns>
        protected bool TargetValid(GameObject target)
        {
            // Reference comparison, so components added later to the same target are not
            // re-cached.
            if (_target != target)
            {
                _target = target;
                CacheTarget();
            }

            return _target != null;
        }

        /// <summary>
        /// Caches the components of the target
        /// </summary>
        protected virtual void CacheTarget()
        {
            // The base version caches nothing. Subclasses look up their own components.
            if (_target == null) return;
        }
    }
}
