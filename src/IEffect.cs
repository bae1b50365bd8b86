/*
 * Base for effects, with empty virtual Enter, Exit and Effect hooks that subclasses override.
 */
using UnityEngine;

public abstract class IEffect : MonoBehaviour 
{
	public virtual void Enter()
	{
		
	}
	
	public virtual void Exit()
	{
		
	}
	
	public virtual void Effect()
	{
		
	}
}
