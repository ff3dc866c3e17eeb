/*
 * Base for scene objects that move: it pairs a named Requisite with an Animator and passes each
 * frame's update on to that animator.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Animators;
using Draranor.Interfaces;

namespace Draranor.Components.Actors
{
    public abstract class Actor : Requisites.Requisite, Draranor.Interfaces.IUpdateable
    {
        protected Animator animator;

        public Actor(string name, GraphicsDevice graphicsDevice, Animator animator) : base(name, graphicsDevice)
        {
            this.animator = animator;
        }

        public Animator getAnimator()
        {
            return animator;
        }

        /// <summary>
        /// The animator must be set; a null one throws here.
        /// </summary>
        public void update(GameTime gameTime)
        {
            animator.update(gameTime);
        }
    }
}
