/*
 * Base for pocket behaviours, offering overridable state and initialization hooks.
 */
using UnityEngine;

public abstract class pocketBaseClass : MonoBehaviour {

	protected bool close = false;

	public virtual void setPocketState(Enums.Difficulty difficulty){}
	public virtual void initialize(){}
}
