/*
 * Owns the persistent GameObject whose WebComponent runs the request coroutines. Initialize must
 * run before Request, and DontDestroyOnLoad keeps pending requests alive across scene changes;
 * Dispatch does nothing.
 */
using UnityEngine;

public class WebApiWWW : fcSingleton<WebApiWWW>
{
	private GameObject _wwwObject;
	private WebComponent _wwwComponent;

	public WebApiWWW()
	{
	}
	
	public void Initialize() 
	{
		_wwwObject = new GameObject ("WebApi");
		_wwwComponent = _wwwObject.AddComponent<WebComponent> ();
		GameObject.DontDestroyOnLoad (_wwwObject);
	}
	
	public void Request(WebApiPacket packet, bool show_loading = true) 
	{
		_wwwComponent.Request(packet, show_loading);
	}
	
	public void Dispatch()
	{
	}
}
