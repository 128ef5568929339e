/*
 * Forwards initialization, requests and dispatch to the WebApiWWW singleton; Initialize must run
 * first so that Request has a component to use.
 */
using UnityEngine;

public class WebApi : fcSingleton<WebApi>
{
	public WebApi()
	{
	}
	
	public void Initialize() 
	{
		fcSingleton<WebApiWWW>.Instance.Initialize();
	}

	public void Request(WebApiPacket packet, bool show_loading = false)
	{
		fcSingleton<WebApiWWW>.Instance.Request(packet, show_loading);
	}	
	
	public void Dispatch()
	{
		fcSingleton<WebApiWWW>.Instance.Dispatch();
	}
}
