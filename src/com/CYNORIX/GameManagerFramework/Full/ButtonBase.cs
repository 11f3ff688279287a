using System;
using UnityEngine;

namespace com.CYNORIX.GameManagerFramework.Full{
	/// <summary>
	/// Button base.
	/// for now, we use raycast camera to gain higher precission
	/// </summary>
	public class ButtonBase : MonoBehaviour
	{
		/// <summary>
		/// The camera to use for the raycast.
		/// </summary>
		[HideInInspector]
		public Camera raycastCamera;
		
		/// <summary>
		/// The target to recieve the message..
		/// </summary>
		[HideInInspector]
		public GameObject target;
		
		/// <summary>
		/// The action to do. This is the message to send to target when the button is released and pressed.
		/// </summary>
		[HideInInspector]
		public string Action;

		public event Action<ButtonBase> OnAction;
		
		/// <summary>
		/// This is called when a gesture is detected..
		/// So if we have a tap gesture inside our button, we check to do an action.
		/// </summary>
		/// <param name='gesture'>
		/// Gesture.
		/// </param>
		void OnGesture(Gesture gesture)
		{	
			// Needs raycastCamera set through SetCamera and a collider on this object. The ray
			// starts where the gesture began.
			Ray ray = raycastCamera.ScreenPointToRay(gesture.start);
			RaycastHit hit = new RaycastHit();
			
			// Only the nearest collider hit counts, so a collider in front of the button blocks
			// it.
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.transform == transform)
				{
					// Subscribers are notified before DoAction sends the message.
					if (OnAction != null)
					{
						OnAction(this);
					}
					DoAction();
				}
			}
		}
		

		/// <summary>
		/// Do the action.
		/// WARNING: Base action doesnt check anything.
		/// </summary>
		public virtual void DoAction()
		{
			// With default options, SendMessage logs an error if no component on target has a
			// method named Action.
			if(target != null && !string.IsNullOrEmpty(Action))
				target.SendMessage(Action);
		}
		
		/// <summary>
		/// Sets the raycast camera for this button.
		/// </summary>
		/// <param name='cam'>
		/// Cam.
		/// </param>
		public void SetCamera(Camera cam)
		{
			raycastCamera = cam;
		}		
	}
}
