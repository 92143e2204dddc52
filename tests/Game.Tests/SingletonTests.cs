/*
 * Checks that Singleton<ColorManager>.Instance returns null and logs when the scene has none,
 * returns the one added, and still returns one while logging when two exist.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class SingletonTests : GameTest {
        [Fact]
        public void InstanceFindsTheOneAndLogsWhenThereIsNoneOrSeveral() {
            Assert.Null(Singleton<ColorManager>.Instance);
            Assert.Contains("An instance of ColorManager is needed in the scene, but there is none.", Log);

            var first = new GameObject("Colors").AddComponent<ColorManager>();
            Assert.Same(first, Singleton<ColorManager>.Instance);

            // Awake caches the newest one; clearing it makes Instance search the scene again.
            new GameObject("More colors").AddComponent<ColorManager>();
            Singleton<ColorManager>.CacheSingleton(null);
            // With two in the scene, only a non-null result is asserted, since which of them the
            // search returns is not pinned down.
            Assert.NotNull(Singleton<ColorManager>.Instance);
            Assert.Contains("Multiple instances of ColorManager exists in the scene.", Log);
        }
    }
}
