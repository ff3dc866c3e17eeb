/*
 * Image splash screen that draws a starfield behind the base class contents. The stars and a fixed
 * camera are created in load, so load must run before any drawContents call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Cameras;
using Draranor.Components.Requisites;
using Draranor.Interfaces;
using static Draranor.Types.TTransparencyHandling;

namespace Draranor.SplashScreens {
    public class CombatTrainingSplashScreen : ImageSplashScreen, ILoadable {
        private const float StarDistance = 25000;
        private const int StarCount = 5000;
        private Stars stars;
        protected Camera camera;
        protected Effect effects;
        
        public CombatTrainingSplashScreen(GraphicsDevice graphicsDevice, Effect effects, SpriteFont font, bool isPreview, Point size, TimeSpan duration, string imageName, int progressStepCount) : base(graphicsDevice, effects, font, isPreview, size, duration, imageName, progressStepCount) {
            this.effects = effects;
        }

        protected override void drawContents() {
            // Stars are drawn first so the base image and progress are drawn on top of them.
            stars.draw(camera, effects, TransparencyHandling.DrawAll);

            base.drawContents();
        }

        public override void load(ContentManager contentManager) {
            stars = new Stars("Combat Training splash screen stars", graphicsDevice, StarDistance, StarCount, false);
            // The camera sits at the origin looking forward. Its 1000 to 1000000 clip range
            // encloses stars placed at StarDistance 25000.
            camera = new Camera(graphicsDevice, 45, 1000, 1000000, Vector3.Zero, Vector3.Forward, Vector3.Up);

            // Runs after the local objects are created.
            base.load(contentManager);
        }
    }
}
