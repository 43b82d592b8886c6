using UnityEngine;

/// <summary>
/// Base of the xxxManager singletons: Awake publishes the component as instance, then calls OnAwake.
/// </summary>
public class UniqueObject<T> : MonoBehaviour where T : UniqueObject<T>{
	public static T instance;

	protected void Awake(){
		instance = (T)this;
		OnAwake();
	}

	protected virtual void OnAwake(){
	}
}
