using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Basics;

namespace Draranor.SplashScreens
{
	/// <summary>
	/// Class representing a splash screen message.
	/// </summary>
	public class Message
	{
		//
		// Constructors
		//

		/// <summary>
		/// Initializes a new instance of the <see cref="Message"/>.
		/// </summary>
		public Message(GraphicsDevice graphicsDevice, Effect effects,
			SpriteFont font, float scale)
		{
			this.effects=effects;
			this.font=font;
			this.graphicsDevice=graphicsDevice;

			// Default values.
			this.brightness=1f;
			this.color=Color.White;
			this.origin=Origin.TopLeft;
			this.scale=scale;
			this.text="";
		}

		/// <summary>
		/// Calculates the message origin.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="position">The position.</param>
		/// <param name="origin">The origin.</param>
		/// <returns></returns>
		private Vector2 calculateMessageOrigin(string message, Vector2 position,
			Origin origin)
		{
			Vector2 result;
			// Measures the stored text rather than the message argument. The size is multiplied by
			// the same scale used to draw it.
			Vector2 messageSize=font.MeasureString(text)*scale;

			result=position;
				
			// Moves the top-left draw point so that the chosen anchor lands on the position. For
			// example, MiddleCenter with a 200x40 text at (400,300) draws from (300,280). TopLeft
			// leaves the position unchanged.
			switch(origin)
			{
				case Origin.TopLeft:
					break;
				case Origin.MiddleLeft:
					result.Y=position.Y-messageSize.Y/2;
					break;
				case Origin.BottomLeft:
					result.Y=position.Y-messageSize.Y;
					break;
				case Origin.TopCenter:
					result.X=position.X-messageSize.X/2;
					break;
				case Origin.MiddleCenter:
					result.X=position.X-messageSize.X/2;
					result.Y=position.Y-messageSize.Y/2;
					break;
				case Origin.BottomCenter:
					result.X=position.X-messageSize.X/2;
					result.Y=position.Y-messageSize.Y;
					break;
				case Origin.TopRight:
					result.X=position.X-messageSize.X;
					break;
				case Origin.MiddleRight:
					result.X=position.X-messageSize.X;
					result.Y=position.Y-messageSize.Y/2;
					break;
				case Origin.BottomRight:
					result.X=position.X-messageSize.X;
					result.Y=position.Y-messageSize.Y;
					break;
			}

			return result;
		}

		/// <summary>
		/// Draws the message contents.
		/// </summary>
		protected virtual void drawContents()
		{
			Vector2 messagePosition=
				calculateMessageOrigin(text, position, origin);
			// A new sprite batch is created on every draw call, and disposed after it.
			SpriteBatch spriteBatch=new SpriteBatch(graphicsDevice);

			spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.SaveState);
				// The text is drawn at the shifted point with the message brightness. The color
				// field is not passed to it.
				new SpriteText(graphicsDevice, text, font, scale,messagePosition, false).draw(brightness);
			spriteBatch.End();
			spriteBatch.Dispose();
		}

		/// <summary>
		/// Loads the specified content manager.
		/// </summary>
		/// <param name="contentManager">The content manager.</param>
		public virtual void load(ContentManager contentManager)
		{
		}

		/// <summary>
		/// Draws this instance.
		/// </summary>
		public virtual void draw()
		{
			drawContents();
		}

		/// <summary>
		/// Draws the specified text.
		/// </summary>
		/// <param name="message">The text.</param>
		public virtual void draw(string message)
		{
			// The text is stored, so a later draw() without arguments repeats this message.
			text=message;
			drawContents();
		}

		/// <summary>
		/// Gets the brightness.
		/// </summary>
		/// <returns></returns>
		public float getBrightness()
		{
			return brightness;
		}

		/// <summary>
		/// Sets the brightness.
		/// </summary>
		/// <param name="brightness">The brightness.</param>
		public void setBrightness(float brightness)
		{
			this.brightness=brightness;
		}
		
		/// <summary>
		/// Gets the color.
		/// </summary>
		/// <returns></returns>
		public Color getColor()
		{
			return color;
		}

		/// <summary>
		/// Sets the color.
		/// </summary>
		/// <param name="color">The color.</param>
		public void setColor(Color color)
		{
			this.color=color;
		}

		/// <summary>
		/// Gets the effects.
		/// </summary>
		/// <returns></returns>
		public Effect getEffects()
		{
			return effects;
		}

		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <returns></returns>
		public SpriteFont getFont()
		{
			return font;
		}

		/// <summary>
		/// Gets the graphics device.
		/// </summary>
		/// <returns></returns>
		public GraphicsDevice getGraphicsDevice()
		{
			return graphicsDevice;
		}

		/// <summary>
		/// Gets the position.
		/// </summary>
		/// <returns></returns>
		public Point getPosition()
		{
			// The fractional parts of the position are truncated toward zero.
			return new Point((int)position.X, (int)position.Y);
		}

		/// <summary>
		/// Sets the position.
		/// </summary>
		/// <param name="position">The position.</param>
		public void setPosition(Point position)
		{
			// Positions set here are always whole pixels, although the field holds floats.
			this.position.X=position.X;
			this.position.Y=position.Y;
		}

		/// <summary>
		/// Sets the position.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		public void setPosition(int x, int y)
		{
			position.X=x;
			position.Y=y;
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <returns></returns>
		public string getText()
		{
			return text;
		}

		/// <summary>
		/// Sets the text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void setText(string text)
		{
			this.text=text;
		}

		/// <summary>
		/// Gets the origin.
		/// </summary>
		/// <returns></returns>
		public Origin getOrigin()
		{
			return origin;
		}

		/// <summary>
		/// Sets the origin.
		/// </summary>
		/// <param name="origin">The origin.</param>
		public void setOrigin(Origin origin)
		{
			this.origin=origin;
		}

		/// <summary>
		/// Gets the scale.
		/// </summary>
		/// <returns></returns>
		public float getScale()
		{
			return scale;
		}

		/// <summary>
		/// Sets the scale.
		/// </summary>
		/// <param name="scale">The scale.</param>
		public void setScale(float scale)
		{
			this.scale=scale;
		}

		#region Fields
		
		/// <summary>
		/// Font.
		/// </summary>
		protected SpriteFont font;
		
		/// <summary>
		/// Brightness.
		/// </summary>
		protected float brightness;
		
		/// <summary>
		/// Color.
		/// </summary>
		protected Color color;

		/// <summary>
		/// Effects.
		/// </summary>
		protected Effect effects;

		/// <summary>
		/// Graphics device.
		/// </summary>
		protected GraphicsDevice graphicsDevice;


		/// <summary>
		/// Position.
		/// </summary>
		protected Vector2 position;
		
		/// <summary>
		/// Scale.
		/// </summary>
		protected float scale;

		/// <summary>
		/// Text.
		/// </summary>
		protected string text;

		/// <summary>
		/// Text origin.
		/// </summary>
		protected Origin origin;
		#endregion
	}
}
