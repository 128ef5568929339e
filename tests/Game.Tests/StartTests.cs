using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void SceneZeroStartsTheGlobalObjectAndTheStartScene()
    {
        Host.Start(new string[0]);
        try
        {
            Host.Run(0.2f);
            // fcGlobalObject.Start keeps itself across scenes and starts the web API's object.
            Assert.NotNull(fcGlobalObject.p_GlobalObject);
            Assert.NotNull(GameObject.Find("WebApi"));
            Assert.Contains(EngineHost.Roots, go => go.name == "StartSceneObject");
        }
        finally
        {
            Host.Stop();
        }
    }
}
