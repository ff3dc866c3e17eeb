using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Cameras;

namespace Draranor.Tools
{
	/// <summary>
	/// Helper methods.
	/// </summary>
	public class Helpers
	{
		//
		// Constructors
		//

		public Helpers( GraphicsDevice graphicsDevice, SpriteBatch fontSpriteBatch, SpriteFont font)
		{
			this.graphicsDevice=graphicsDevice;
			this.fontSpriteBatch=fontSpriteBatch;
			this.font=font;
			dimensionsVertexDeclaration=new VertexDeclaration( this.graphicsDevice,
				VertexPositionColor.VertexElements);

			dimensionsVertices=createDimensionsVertices();
		}


	
		/// <summary>
		/// Creates the vertices for the dimensions.
		/// </summary>
		/// <returns>The vertices.</returns>
		private VertexPositionColor[] createDimensionsVertices()
		{
			// Three axes, each made of two thin triangles in perpendicular planes so it stays
			// visible from any angle: X in red, Y in green, Z in blue. Each runs from the origin
			// to 1 before scaling and is 0.01 thick.
			VertexPositionColor[] vertices=
				new VertexPositionColor[18]{
					new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Red),
					new VertexPositionColor(new Vector3(1f, 0f, 0f), Color.Orange),
					new VertexPositionColor(new Vector3(0f, 0.01f, 0f), Color.Red),

					new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Red),
					new VertexPositionColor(new Vector3(1f, 0f, 0f), Color.Orange),
					new VertexPositionColor(new Vector3(0f, 0f, 0.01f), Color.Red),


					new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Green),
					new VertexPositionColor(new Vector3(0f, 1f, 0f), Color.LightGreen),
					new VertexPositionColor(new Vector3(0f, 0f, 0.01f), Color.Green),

					new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Green),
					new VertexPositionColor(new Vector3(0f, 1f, 0f), Color.LightGreen),
					new VertexPositionColor(new Vector3(0.01f, 0f, 0f), Color.Green),


					new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Blue),
					new VertexPositionColor(new Vector3(0f, 0f, 1f), Color.LightBlue),
					new VertexPositionColor(new Vector3(0.01f, 0f, 0f), Color.Blue),

					new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Blue),
					new VertexPositionColor(new Vector3(0f, 0f, 1f), Color.LightBlue),
					new VertexPositionColor(new Vector3(0.0f, 0.01f, 0f), Color.Blue),
				};

			return vertices;
		}

		/// <summary>
		/// Draws the dimensions.
		/// </summary>
		/// <param name="camera">The camera.</param>
		/// <param name="effects">The effects.</param>
		private void drawDimensions(Draranor.Cameras.Camera camera, Effect effects)
		{
			// Only position and uniform scale go into the world matrix. At the default scale of
			// 100, each axis is 100 units long and 1 unit thick.
			effects.CurrentTechnique=effects.Techniques["Colored"];

			effects.Parameters["xWorld"].SetValue(
				Matrix.CreateScale(dimensionsScale)*
				Matrix.CreateTranslation(dimensionsPosition));
			effects.Parameters["xView"].SetValue(camera.getViewMatrix());
			effects.Parameters["xProjection"].SetValue(camera.getProjectionMatrix());

			effects.Begin();

			foreach(EffectPass pass in effects.CurrentTechnique.Passes)
			{
				pass.Begin();
					graphicsDevice.VertexDeclaration=dimensionsVertexDeclaration;
					// The vertex count must stay a multiple of 3 for a triangle list: 18 vertices
					// give 6 triangles.
					graphicsDevice.DrawUserPrimitives<VertexPositionColor>(
						PrimitiveType.TriangleList, dimensionsVertices, 0, dimensionsVertices.Length/3);
				pass.End();
			}

			effects.End();
		}

		
		/// <summary>
		/// Draws the frame rate warning.
		/// </summary>
		/// <param name="gameTime"></param>
		private void drawFrameRate(GameTime gameTime)
		{
			string frameRate;

			// A frame that took a second or more is shown as "< 1". Otherwise the rate comes from
			// the milliseconds, fractions included, so 20 ms shows 50 and 30 ms shows 33.3.
			if(gameTime.ElapsedRealTime.Seconds>0)
				frameRate="< 1";
			else
				frameRate=Math.Round(1000.0/gameTime.ElapsedRealTime.TotalMilliseconds, 1).ToString();

			// SaveStateMode.SaveState restores the device state afterwards, so the 3D drawing that
			// follows is unaffected by the sprite batch.
			fontSpriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
				fontSpriteBatch.DrawString(font, "Frame rate: "+frameRate+"f/s!",
					Vector2.Zero, Color.Red);
			fontSpriteBatch.End();
		}

		/// <summary>
		/// Dims the specified color.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <returns>The dimmed color.</returns>
		public static Color dimColor(Color color, float brightness)
		{
			// Alpha is taken from the brightness alone, not from the input alpha. For example, R
			// 200 at brightness 0.5 gives R 100 and A 127. The byte casts truncate toward zero.
			return new Color
				{
					R=(byte)(color.R*brightness),
					G=(byte)(color.G*brightness),
					B=(byte)(color.B*brightness),
					A=(byte)(255*brightness)
				};
		}


		//
		// Setter and getter methods
		//


		/// <summary>
		/// Gets the position of the demrnsions.
		/// </summary>
		/// <returns>The positin.</returns>
		public Vector3 getDimensionsPosition()
		{
			return dimensionsPosition;
		}

		/// <summary>
		/// Sets the position of the dimensions.
		/// </summary>
		/// <param name="position">The position.</param>
		public void setDimensionsPosition(Vector3 position)
		{
			dimensionsPosition=position;
		}

		/// <summary>
		/// Gets the rotation of the dimensions.
		/// </summary>
		/// <returns>The rotation.</returns>
		public Matrix getDimensionsRotation()
		{
			return dimensionsRotation;
		}

		/// <summary>
		/// Sets the rotation of the dimensions.
		/// </summary>
		/// <param name="rotation">The rotation.</param>
		public void setDimensionsRotation(Matrix rotation)
		{
			dimensionsRotation=rotation;
		}

		/// <summary>
		/// Gets the scale of the dimensions.
		/// </summary>
		/// <returns>The scale.</returns>
		public float getDimensionsScale()
		{
			return dimensionsScale;
		}

		/// <summary>
		/// Sets the scale of the dimensions.
		/// </summary>
		/// <param name="scale">The scale.</param>
		public void setDimensionsScale(float scale)
		{
			dimensionsScale=scale;
		}

		/// <summary>
		/// Draws this instance.
		/// </summary>
		public void draw(Draranor.Cameras.Camera camera, Effect effects, GameTime gameTime)
		{
			// Each overlay is drawn only when its flag is on, and both flags start off.
			if(dimensionsVisible)
				drawDimensions(camera, effects);

			if(frameRateWarningVisible)
				drawFrameRate(gameTime);
		}

		/// <summary>
		/// Shows the dimensions.
		/// </summary>
		/// <param name="dimensionsVisible">if set to <c>true</c> [dimensions visible].</param>
		public void showDimensions(bool dimensionsVisible)
		{
			this.dimensionsVisible=dimensionsVisible;
		}

		/// <summary>
		/// Sets the frame rate visibility.
		/// </summary>
		/// <param name="frameRateWarningVisible">if set to <c>true</c> [frame rate warning visible].</param>
		public void showFrameRate(bool frameRateWarningVisible)
		{
			this.frameRateWarningVisible=frameRateWarningVisible;
		}

		#region Fields
		
		// Drawing dimensions.
		private Vector3 dimensionsPosition=Vector3.Zero;
		/// <summary>
		/// The default scale makes each axis 100 units long.
		/// </summary>
		private float dimensionsScale=100;
		private Matrix dimensionsRotation=Matrix.Identity;
		private VertexPositionColor[] dimensionsVertices;
		private VertexDeclaration dimensionsVertexDeclaration;
		private bool dimensionsVisible;

		/// <summary>
		/// Game components.
		/// </summary>
		GraphicsDevice graphicsDevice=null;
		SpriteBatch fontSpriteBatch=null;
		SpriteFont font=null;

		private bool frameRateWarningVisible;
		#endregion

	}
}
