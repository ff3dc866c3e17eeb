/*
 * Tests of the 3D scene's building blocks on a stub 800 × 600 device. The star vertex type, a
 * private nested struct, is handed to AttributeSystem, and the resulting declaration is checked
 * field by field. A VesselActor is loaded from a tiny text .x file with a body mesh and a glass
 * mesh, then drawn in each transparency pass. Cockpit and chase cameras are set on a moving
 * VesselAnimator, and points are carried into view space, where the camera looks down −Z.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Animators;
using Draranor.Cameras;
using Draranor.Components.Actors;
using Draranor.Components.Requisites;
using Draranor.WindowsUtilities;
using Xunit;
using static Draranor.Types.TTransparencyHandling;

namespace CombatTraining.Tests
{
    /// <summary>
    /// The rules under the scene: the stars' vertex layout, which meshes each pass draws, and
    /// cameras that keep the vessel in sight.
    /// </summary>
    public class SceneTests
    {
        private readonly GraphicsDevice device = TestSupport.Device(800, 600);

        [Fact]
        public void StarVerticesAreDeclaredFromTheirAttributedFields()
        {
            // The vertex struct is private and nested in Stars, so it is found by reflection.
            Type starVertex = typeof(Stars).GetNestedType("VertexPositionColorSize", BindingFlags.NonPublic);

            VertexElement[] elements = AttributeSystem.CreateVertexDeclaration(device, starVertex).GetVertexElements();

            // Position is a Vector3 of 3 floats (12 bytes) and Color takes 4 bytes. So the size
            // value starts at 16, and each offset follows the field order and size.
            Assert.Equal(new short[] { 0, 12, 16 }, elements.Select(element => element.Offset).ToArray());
            Assert.Equal(new[] { VertexElementFormat.Vector3, VertexElementFormat.Color, VertexElementFormat.Single },
                elements.Select(element => element.VertexElementFormat).ToArray());
            Assert.Equal(new[] { VertexElementUsage.Position, VertexElementUsage.Color, VertexElementUsage.PointSize },
                elements.Select(element => element.VertexElementUsage).ToArray());
        }

        [Theory]
        [InlineData(TransparencyHandling.DrawOpaque, "glass", true, false)]
        [InlineData(TransparencyHandling.DrawTransparent, "glass", false, true)]
        [InlineData(TransparencyHandling.DrawAll, "glass", true, true)]
        [InlineData(TransparencyHandling.DrawTransparent, null, false, false)]
        public void EachPassDrawsItsOwnMeshes(TransparencyHandling handling, string transparentMeshName, bool bodyDrawn, bool glassDrawn)
        {
            // Only the call is needed here; the returned object is ignored.
            TestSupport.ScreenSaver();
            string directory = TestSupport.TemporaryDirectory();
            // The file holds two empty meshes, body first and cockpit_glass second, in the order
            // that effects[0] and effects[1] read below.
            File.WriteAllText(Path.Combine(directory, "Vessel.x"), "xof 0303txt 0032\nMesh body {\n}\nMesh cockpit_glass {\n}\n");
            // The expectations treat "glass" as naming cockpit_glass. With no names, nothing is
            // transparent, so the transparent pass draws neither mesh.
            string[] transparentMeshNames = transparentMeshName == null ? new string[0] : new[] { transparentMeshName };
            VesselActor actor = new VesselActor("Vessel", device, "Vessel", new Vector3(1), transparentMeshNames, new VesselAnimator());
            actor.load(TestSupport.Content(directory));

            actor.draw(new Camera(device, 45), null, handling);

            // The test takes a mesh's first BasicEffect having LightingEnabled as the sign that
            // this pass set up and drew that mesh.
            BasicEffect[] effects = actor.getModel().Meshes.Select(mesh => (BasicEffect)mesh.Effects[0]).ToArray();
            Assert.Equal(bodyDrawn, effects[0].LightingEnabled);
            Assert.Equal(glassDrawn, effects[1].LightingEnabled);
        }

        private static VesselAnimator MovingVessel()
        {
            // A vessel away from the origin with nonzero angles, so that a camera which ignored
            // the vessel's position or orientation would fail the checks.
            VesselAnimator animator = new VesselAnimator(new Vector3(100, 20, -50), 0.8f, 0.3f, 0.2f, 4);
            // One update at 16 ms puts the animator into its moving state before any camera is
            // attached.
            animator.update(TestSupport.At(16));
            return animator;
        }

        [Fact]
        public void CockpitCameraLooksAlongTheVesselsHeading()
        {
            VesselAnimator animator = MovingVessel();
            // The eye sits 0.7 above the vessel's centre and 0.18 ahead of it (forward is −Z), and
            // it looks one unit further forward.
            Vector3 eye = new Vector3(0f, 0.7f, -0.18f);
            Camera camera = new CockpitCamera(device, 60, 0.05f, 50000, eye, eye + Vector3.Forward, Vector3.Zero, animator, Vector3.Up);
            animator.update(TestSupport.At(32));
            camera.update(TestSupport.At(32));

            // A point 100 units along the heading, carried into view space. It should lie straight
            // ahead (X ≈ 0), about 99.82 away (Z < −99), and 0.7 below the eye (Y ≈ −0.7).
            Vector3 ahead = Vector3.Transform(animator.getPosition() + animator.getDirection() * 100, camera.getViewMatrix());

            Assert.True(ahead.Z < -99, "not ahead: " + ahead);
            Assert.InRange(ahead.X, -0.1f, 0.1f);
            Assert.InRange(ahead.Y, -0.8f, -0.6f);
        }

        [Fact]
        public void CockpitCameraWithoutVesselLooksFromItsOffsetToItsTarget()
        {
            Camera camera = new CockpitCamera(device, 60);
            camera.update(TestSupport.At(16));

            // With no vessel, the expected view looks from (0, 0, −1) toward (0, 0, 1) with Y up,
            // compared as an exact matrix.
            Assert.Equal(Matrix.CreateLookAt(Vector3.Forward, Vector3.Backward, Vector3.Up), camera.getViewMatrix());
        }

        [Fact]
        public void ChaseCameraKeepsTheVesselInTheMiddle()
        {
            VesselAnimator animator = MovingVessel();
            // The camera starts behind and beside the vessel, about sqrt(30² + 10² + 200²) ≈ 202.5
            // units away. The second vector is passed as given.
            Camera camera = new MovingFollowerCamera(device, 45, 1, 50000, animator.getPosition() + new Vector3(30, 10, -200),
                new Vector3(0.1f, -0.1f, 0.1f), animator, Vector3.Up);
            animator.update(TestSupport.At(32));
            camera.update(TestSupport.At(32));

            Vector3 vessel = Vector3.Transform(animator.getPosition(), camera.getViewMatrix());

            Assert.True(vessel.Z < -100, "not in front: " + vessel);
            // X and Y within 0.01 of zero put the vessel on the view axis, in the middle of the
            // picture.
            Assert.InRange(vessel.X, -0.01f, 0.01f);
            Assert.InRange(vessel.Y, -0.01f, 0.01f);
        }
    }
}
