// The town's jobs: the garden's camera moved by the cutscenes' and the shop's commands (curves,
// priorities, zoom, following a character); a building's tap animation made from its templates; the
// journal's historical photo fragments restored from their saved bits; a polygon cut into triangles
// for a generated mesh.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test gets a fresh engine and a camera object named "Main Camera" carrying the
    /// CameraController under test.
    /// </summary>
    public class TownCameraTests : IDisposable
    {
        private readonly CameraController _camera;

        /// <summary>
        /// Each test run writes its saves to its own directory under the temp folder, which Dispose
        /// deletes again.
        /// </summary>
        private readonly string _dataDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "town-tests-" + Guid.NewGuid().ToString("N"));

        public TownCameraTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            // The game controller looks up its main camera through this object, as the first test
            // checks with Assert.Same.
            var go = new GameObject("Main Camera");
            go.AddComponent<Camera>();
            _camera = go.AddComponent<CameraController>();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (System.IO.Directory.Exists(_dataDir)) System.IO.Directory.Delete(_dataDir, true);
        }

        [Fact]
        public void AQuestMovesTheGardensCameraAlongItsCurveInTheGivenTimeThenFocusCallsBackWhenReached()
        {
            CameraController camera = GameController.Instance.GetMainCamera();
            Assert.Same(_camera, camera);

            // A one-second move to x = 10 from x = 0.
            camera.MoveCameraByQuestTargetPosition(new Vector3(10f, 0f), 1f);
            EngineHost.RunFor(0.5f);
            float halfWay = _camera.transform.position.x;
            // Halfway through the time the camera is on its way but not yet there; the range from
            // 3 to 7 leaves room for an eased curve.
            Assert.InRange(halfWay, 3f, 7f);
            Assert.True(_camera.IsMovingToTarget);

            // 0.5 + 0.7 = 1.2 seconds is past the one-second move, so the move has ended exactly
            // on x = 10.
            EngineHost.RunFor(0.7f);
            Assert.False(_camera.IsMovingToTarget);
            Assert.Equal(10f, _camera.transform.position.x, 3);

            bool reached = false;
            _camera.FocusOnTarget(new Vector3(10f, 5f), () => reached = true);
            // A single frame is not enough to reach the focus target, so the callback must not
            // have run yet.
            EngineHost.Frame();
            Assert.False(reached);
            EngineHost.RunFor(5f);
            Assert.True(reached);
            Assert.True(_camera.IsTargetPositionAchieved());
            Assert.Equal(5f, _camera.transform.position.y, 1);
        }

        [Fact]
        public void CommandsBelowTheMinimumOrTheRunningCommandsPriorityAreRefused()
        {
            // With the minimum set to FUE, a Default command is refused outright, and the camera
            // stays at x = 0.
            _camera.MinCommandPriority = CameraController.CommandPriority.FUE;
            _camera.MoveCameraByTargetPositionImmediately(new Vector3(4f, 0f), CameraController.CommandPriority.Default);
            EngineHost.Frame();
            Assert.Equal(0f, _camera.transform.position.x, 3);

            _camera.MinCommandPriority = CameraController.CommandPriority.Default;
            // The High move runs for one second; the Default move and reset sent while it runs are
            // both refused, so after 1.2 seconds the camera sits at -6.
            _camera.MoveCameraByQuestTargetPosition(new Vector3(-6f, 0f), 1f, CameraController.CommandPriority.High);
            _camera.MoveCameraByTargetPositionImmediately(new Vector3(4f, 0f), CameraController.CommandPriority.Default);
            _camera.ResetTargetTransform(CameraController.CommandPriority.Default);
            EngineHost.RunFor(1.2f);
            Assert.Equal(-6f, _camera.transform.position.x, 3);

            // Once the High command has ended, a Default command is accepted again and moves the
            // camera within a single frame.
            _camera.MoveCameraByTargetPositionImmediately(new Vector3(4f, 0f), CameraController.CommandPriority.Default);
            EngineHost.Frame();
            Assert.Equal(4f, _camera.transform.position.x, 3);
        }

        [Fact]
        public void TheCameraFollowsACharacterUntilItIsDetachedAndZoomsToTheQuestsValue()
        {
            var character = new GameObject("Alice").transform;
            _camera.SetTargetTransformByQuest(character, 30f, 0.5f);
            character.position = new Vector3(3f, 2f);
            EngineHost.RunFor(1f);
            Assert.Equal(3f, _camera.transform.position.x, 1);
            character.position = new Vector3(8f, 2f);
            EngineHost.RunFor(1f);
            Assert.Equal(8f, _camera.transform.position.x, 1);

            // Detaching with High priority stops the following, so the character's jump to x = 20
            // leaves the camera at 8.
            _camera.ResetTargetTransform(CameraController.CommandPriority.High);
            character.position = new Vector3(20f, 2f);
            EngineHost.RunFor(1f);
            Assert.Equal(8f, _camera.transform.position.x, 1);

            _camera.ZoomCameraByQuest(9f);
            Assert.True(_camera.IsZooming);
            EngineHost.RunFor(1.2f);
            Assert.False(_camera.IsZooming);
            Assert.Equal(9f, _camera.GetComponent<Camera>().orthographicSize, 3);
            // With the second argument true the zoom is applied at once, with no frame run before
            // the check.
            _camera.ZoomCameraByQuest(4f, true);
            Assert.Equal(4f, _camera.GetComponent<Camera>().orthographicSize, 3);
        }
    }

    public class TownBuildingTests : IDisposable
    {
        public TownBuildingTests()
        {
            EngineHost.Reset();
        }

        public void Dispose()
        {
            EngineHost.Reset();
        }

        /// <summary>
        /// GetField on a derived type does not return a base class's private fields, so each type
        /// up the chain is asked with DeclaredOnly; if no class declares the field,
        /// ArgumentException is thrown with its name.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException(name);
        }

        [Fact]
        public void ATapOnABuildingPlaysItsTemplatesAndATapWhileTheyPlayIsIgnored()
        {
            var building = new GameObject("Bakery");
            var clickAnimation = building.AddComponent<TemplateBuildingAnimation>();
            // The move is a ScriptableObject, so it is made with CreateInstance, and its
            // non-public settings are filled in through SetField.
            var move = ScriptableObject.CreateInstance<TweenMoveScriptableAnimation>();
            SetField(move, "_offset", new Vector3(0f, 1f, 0f));
            SetField(move, "_duration", 0.5f);
            SetField(move, "_movementType", MovementType.To);
            clickAnimation.SetAnimations(new ScriptableAnimation[] { move });

            clickAnimation.AnimateClick();
            EngineHost.RunFor(0.25f);
            // After 0.25 of the 0.5-second move, the building must be strictly between its start
            // and its one-unit offset.
            Assert.InRange(building.transform.localPosition.y, 0.05f, 0.95f);

            // If this tap restarted the move, after 0.4 more seconds y would be only 0.8 of the
            // way; reaching 1 shows the tap was ignored.
            clickAnimation.AnimateClick();
            EngineHost.RunFor(0.4f);
            Assert.Equal(1f, building.transform.localPosition.y, 2);

            // A tap after the move has ended starts it over, putting the building back at 0 before
            // any frame runs.
            clickAnimation.AnimateClick();
            Assert.Equal(0f, building.transform.localPosition.y, 2);
        }
    }

    public class TownJournalTests
    {
        [Fact]
        public void APhotosSavedFragmentBitsUnlockTheFragmentsTheJournalSavedAndALockedOneIsLeftToFind()
        {
            // A photo with three locked fragments, with ids 1 to 3.
            var photo = new HistoricalPhoto { Id = "bridge" };
            for (int id = 1; id <= 3; id++)
            {
                photo.fragments.Add(new PhotoFragment { Id = id });
            }

            // The journal saves fragment n as bit n - 1: fragments 1 and 3.
            photo.ApplyProgress(0b101);

            Assert.True(photo.fragments[0].Unlocked);
            Assert.False(photo.fragments[1].Unlocked);
            Assert.True(photo.fragments[2].Unlocked);
            Assert.False(photo.IsAllFragmentsUnlocked());
            // Fragment 2 is the only locked one left, so the random pick has a single candidate.
            Assert.Equal(2, photo.GetRandomPhotoFragment().Id);
        }
    }

    public class TownMeshTests
    {
        /// <summary>
        /// Gives the z part of (b - a) × (c - a), which is negative for a clockwise turn; for a =
        /// (0,0), b = (0,1), c = (1,0) it is 0·0 - 1·1 = -1.
        /// </summary>
        private static float Cross(Vector2 a, Vector2 b, Vector2 c)
        {
            return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
        }

        [Fact]
        public void AConcavePolygonEitherWayRoundIsCutIntoClockwiseTrianglesThatCoverIt()
        {
            // An L: its inner corner (2, 1) is no ear.
            var l = new[] { new Vector2(0, 0), new Vector2(3, 0), new Vector2(3, 1), new Vector2(1, 1), new Vector2(1, 3), new Vector2(0, 3) };
            // Runs the L both as written and in reverse order, so both windings are tested.
            foreach (Vector2[] points in new[] { l, new[] { l[5], l[4], l[3], l[2], l[1], l[0] } })
            {
                int[] triangles = new Triangulator(points).Triangulate();

                // Any polygon of n points yields n - 2 triangles; the L's 6 points give 4
                // triangles, which is 12 indices.
                Assert.Equal(3 * (points.Length - 2), triangles.Length);
                float area = 0f;
                for (int i = 0; i < triangles.Length; i += 3)
                {
                    float cross = Cross(points[triangles[i]], points[triangles[i + 1]], points[triangles[i + 2]]);
                    Assert.True(cross < 0f);
                    // Each clockwise triangle has a negative cross product, so negating it and
                    // halving it adds that triangle's area.
                    area -= cross / 2f;
                }
                // The triangles' areas must sum to the L's area: a 3×1 bar plus a 1×2 upright is
                // 5.
                Assert.Equal(5f, area, 3);
            }
        }
    }
}
