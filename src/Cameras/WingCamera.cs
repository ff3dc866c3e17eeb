using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draranor.Cameras
{
	/// <summary>
	/// A camera for viper wings.
	/// </summary>
	public class WingCamera:Camera
	{
		/// <summary>
		/// World space constructor.
		/// </summary>
		/// <param name="graphicsDevice">The graphics device.</param>
		/// <param name="fieldOfViewInDegrees">The field of view in degrees.</param>
		public WingCamera(GraphicsDevice graphicsDevice,
			float fieldOfViewInDegrees):base(graphicsDevice, fieldOfViewInDegrees)
		{}

		/// <summary>
		/// Updates the view matrix of this instance.
		/// </summary>
		/// <param name="gameTime">The game time.</param>
		/// <returns><code>true</code> if the view matrix changed.</returns>
		public override bool update(GameTime gameTime)
		{
			// The position is never changed, so this camera never reports a new view.
			return false;
		}

		/// <summary>
		/// Gets the view matrix.
		/// </summary>
		/// <returns>The view matrix.</returns>
		public override Matrix getViewMatrix()
		{
			// The view is always the identity, whatever the position or offset.
			return Matrix.Identity;
		}

		#region Fields

		/// <summary>
		/// Offset.
		/// </summary>
		protected Vector3 offset;

		#endregion
	}
}
