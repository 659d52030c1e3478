// Stand-in for NGUI's EventDelegate (UI toolkit): a target component and a method name, as a scene wires
// onChange / onFinished; Execute calls the method by reflection.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		// A destroyed target is skipped, as Unity's null check reports it gone.
		if (target == null)
			return;
		MethodInfo method = null;
		for (System.Type type = target.GetType(); type != null && method == null; type = type.BaseType)
			method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
				null, System.Type.EmptyTypes, null);
		try
		{
			method.Invoke(target, null);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		// A copy, since a callback may change the list.
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}
