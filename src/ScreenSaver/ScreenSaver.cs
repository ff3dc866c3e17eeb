using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Draranor.Basics;
using Draranor.Cameras;
using Draranor.Components;
using Draranor.Interfaces;
using Draranor.SplashScreens;
using Draranor.Tools;
using Draranor.Types;

using IDrawable = Draranor.Interfaces.IDrawable;
using IUpdateable = Draranor.Interfaces.IUpdateable;


namespace Draranor.ScreenSaver
{
	/// <summary>
	/// This is the main screen saver object and derives
	/// from Game, which is the foundation for a Microsoft XNA game.
	/// </summary>
	public abstract class ScreenSaver : Microsoft.Xna.Framework.Game
	{

        // --------------------------------------------------------------------
        // Constants
        // --------------------------------------------------------------------

        private const int False = 0;
		/// <summary>
		/// Window-position flag handed to SetWindowPos so the resized window is also shown.
		/// </summary>
		private const int WindowShow = 0x40;
		/// <summary>
		/// Index for SetWindowLong that selects the window style; writing False (0) there removes
		/// the frame and caption.
		/// </summary>
		private const int WindowShowFrame = -16;
        private const bool FullScreenIsOk = true;
        /// <summary>
        /// Minimum texture width and height required by validateGraphicsDevice; it is not the
        /// window size actually used.
        /// </summary>
        private const int WindowSizeX = 1024;
        private const int WindowSizeY = 768;



        // --------------------------------------------------------------------
        // Data declarations
        // --------------------------------------------------------------------

        protected ContentManager contentManager;
        protected Camera camera;
        protected GraphicsAdapter graphicsAdapter;
        protected GraphicsDevice graphicsDevice;
        protected GraphicsDeviceManager graphicsDeviceManager;
        protected Effect effects;
        protected string effectsFileName = "effects";
        /// <summary>
        /// The component lists are static so register and unregister can be called without an
        /// instance; only one screen saver per process can own them.
        /// </summary>
        private static List<Component> componentList;
		/// <summary>
		/// Cached filtered views of componentList, rebuilt lazily; null means they must be
		/// recomputed from componentList.
		/// </summary>
		private static List<IDrawable> drawableList;
		private static List<IUpdateable> updateableList;
        protected Helpers helpers;
		protected string contentRootDirectoryName = "Content";
		protected bool alwaysShowTitle;
        protected bool neverShowTitle;
        /// <summary>
        /// Title shows during every minute whose value is a multiple of this; 5 means minutes 0, 5,
        /// 10 and so on of run time.
        /// </summary>
        protected int titleAppearsEveryMins = 5;      // after #:#0 and every #:#0
        /// <summary>
        /// Seconds into that minute before the fade-in starts; 13 + 5 + 10 + 5 = 33 keeps the whole
        /// cycle inside one minute.
        /// </summary>
        protected int titleDelaySeconds = 13;         // after title appears
        protected int titleFadeInSeconds = 5;		// after title starts appearing
		protected int titleVisibleSeconds = 10;		// after fade in ends
		protected int titleFadeOutSeconds = 5;        // after fade on ends

        protected SplashScreen splashScreen;
        protected DateTime splashScreenStartTime;

        private int originalScrollWheelValue;
		private int originalMouseX;
		private int originalMouseY;
		private IntPtr WindowTopMost = IntPtr.Zero;

        protected SpriteText titleLine1;
        protected SpriteText titleLine2;
        protected SpriteText subtitleLine;
        protected SpriteText creditsLine1;
        protected SpriteText creditsLine2;
        protected SpriteText creditsLine3;
        protected SpriteText creditsLine4;

        protected SpriteFont titleFont;
        protected SpriteBatch titleSpriteBatch;
        protected Vector2 titlePosition;
        /// <summary>
        /// Overwritten by the constructor and, outside preview, by the current display mode in
        /// PreparingDeviceSettings.
        /// </summary>
        protected int width = 1024;
        protected int height = 768;
        private bool isPreview;
        protected System.IO.FileStream log;
        protected Random randomGenerator;



        // --------------------------------------------------------------------
        // Construction and overrides
        // --------------------------------------------------------------------

        public ScreenSaver() : this(false, 0, 0)
		{
		}

		/// <summary>
		/// width and height are only the window size used in preview; full screen takes the display
		/// mode's size instead.
		/// </summary>
		public ScreenSaver(bool isPreview, int width, int height)
		{
			this.width = width;
			this.height = height;
			this.isPreview = isPreview;

			// Get a reference to the Graphics Device Manager, it is responsible for handling the
			// graphics settings of the game

            graphicsAdapter = GraphicsAdapter.DefaultAdapter;

			// Must be created in the constructor so the device exists by the time Initialize runs.
			this.graphicsDeviceManager = new GraphicsDeviceManager(this);

			// Turn on Vertical Retrace Syncing.
			graphicsDeviceManager.SynchronizeWithVerticalRetrace = true;
			// Preview draws into a small window, so only the real run is full screen.
			graphicsDeviceManager.IsFullScreen = !isPreview;
            graphicsDeviceManager.PreferMultiSampling = true;

            // Hooked before the device is created so that the multisampling and back buffer
            // choices apply to it.
            graphicsDeviceManager.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(PreparingDeviceSettings);

            // Recreated on each construction, which discards components registered by any earlier
            // instance.
            componentList = new List<Component>();
        }



        protected override void Initialize()
        {

            GraphicsDevice graphicsDevice = this.graphicsDeviceManager.GraphicsDevice;

            // Exit only requests shutdown, so initialization still continues for the current
            // frame.
            if (validateGraphicsDevice(graphicsDevice) == false)
            {
                Exit();
            }

			// Gather the original scroll wheel value and mouse position.
			MouseState mouseState = Mouse.GetState();
			// The starting mouse state is the baseline; any later difference from it ends the
			// screen saver in handleInput.
			this.originalScrollWheelValue = mouseState.ScrollWheelValue;
			this.originalMouseX = mouseState.X;
			this.originalMouseY = mouseState.Y;

            // Assigned only after validation; LoadContent and Draw rely on this field instead of
            // the manager's property.
            this.graphicsDevice = graphicsDevice;


			base.Initialize();
		}



		/// <summary>
		///  Handles loading all of the content.
		/// </summary>
		protected override void LoadContent ()
        {


            randomGenerator = new Random();

            // Setup window attributes
            setWindowAttributes(Window.Handle, isPreview, graphicsDeviceManager.IsFullScreen, width, height);

            // Validate window size, in case screen resolution is different.
            if (!isPreview)
             {
              // Applies the back buffer size chosen in PreparingDeviceSettings in case the screen
              // resolution changed.
              graphicsDeviceManager.ApplyChanges();
            }



            // Load content
            contentManager = Content;
            contentManager.RootDirectory = contentRootDirectoryName;
            effects = contentManager.Load<Effect>(effectsFileName);

            // Load fonts
            titleSpriteBatch = new SpriteBatch(GraphicsDevice);
            titleFont = contentManager.Load<SpriteFont>("TitleFont");
            // Title is inset by one twentieth of each dimension; at 1024 x 768 that is (51, 38),
            // using integer division.
            titlePosition = new Vector2(width / 20, height / 20);
            createTitle(graphicsDevice, titleFont, titlePosition);

            // Start splash screen thread
            splashScreen = createSplashScreen(isPreview);
            // The splash screen must load before anything is drawn on it, and it loads before the
            // components so it can report progress during loading.
            splashScreen.load(contentManager);
            splashScreen.draw("Initializing ...");
            // The splash duration counts from here, and Update and Draw keep showing the splash
            // until it has passed.
            splashScreenStartTime = DateTime.Now;

            // Initialize stuff
            helpers = new Helpers(graphicsDevice, titleSpriteBatch, titleFont);
            createComponents();
            // Created after createComponents, so subclasses can aim the camera at components that
            // already exist.
            camera = createCamera(new GameTime());
            // createTitle runs a second time here, after the components exist, so the title lines
            // can refer to them.
            createTitle(graphicsDevice, titleFont, titlePosition);

            // Load components
            foreach (Component component in componentList)
            {
                if (component is ILoadable)
                {
                    // Polled between the slow loads, so input during loading can still end the
                    // screen saver.
                    handleInput();
                    splashScreen.draw("Loading " + component.getName() + " ...");
                    ((ILoadable)component).load(contentManager);
                }
            }

            // Wrap up
            splashScreen.draw("Done.");
        }



		/// <summary>
		/// This is called when the screen saver is running in Windows Preview mode.
		/// Sets the screen saver window to an undecorated window with attributes set in SetWindowAttributes.
		/// </summary>
		private void setWindowAttributes(IntPtr windowHandle, bool isPreview, bool isFullScreen, int width, int height)
		{
			if (isPreview) 
			{
				// Sets the window to an undecorated window.
				SetWindowLong(windowHandle, WindowShowFrame, False);
			}

			// Sets and displays the window in the desired size and location.
			if (!isFullScreen)
			{
				// Viewport is a value type, so changing this copy has no effect on the device; the
				// preferred back buffer size below is what takes effect.
				Viewport viewport = graphicsDevice.Viewport;
				viewport.Height = height;
				viewport.Width = width;
				graphicsDeviceManager.PreferredBackBufferWidth = width;
				graphicsDeviceManager.PreferredBackBufferHeight = height;
				// Places the window at (0,0) with the requested size, using WindowTopMost for
				// z-order.
				SetWindowPos(windowHandle, this.WindowTopMost, 0, 0, width, height, WindowShow);
			}
		}



		/// <summary>
		/// Allows the screen saver to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Update(GameTime gameTime)
		{
			// In preview the window is hosted elsewhere; once it is hidden, the process would
			// otherwise keep running unseen.
			if (this.isPreview)
			{
				// If the window is closed, end the screen saver to prevent
				// the screen saver from running in the background.
				if (IsWindowVisible(Window.Handle) == false)
				{
					Exit();
				}
			}

            handleInput();

            // While the splash is showing, components are not updated, so animations start from
            // the moment the splash ends.
            if ((DateTime.Now - splashScreenStartTime) < splashScreen.getDuration())
            {
                splashScreen.draw();
                base.Update(gameTime);
                return;
            }

            // The list is rebuilt lazily after register or unregister set it to null.
            if (updateableList == null)
            {
                updateableList = createUpdateableList(componentList);
            }
            updateComponents(gameTime);
            update(gameTime);
            camera.update(gameTime);
            base.Update(gameTime);
		}



        protected abstract Camera createCamera(GameTime gameTime);

        protected abstract void createComponents();

        protected abstract void createTitle(GraphicsDevice graphicsDevice, SpriteFont titleFont, Vector2 titlePosition);

        protected abstract SplashScreen createSplashScreen(bool isPreview);

        /// <summary>
        /// Invalidates both cached lists so the next Update or Draw picks up the change.
        /// </summary>
        public static void register(Component component)
        {
            componentList.Add(component);
            drawableList = null;
            updateableList = null;
        }

        public static void unregister(Component component)
        {
            componentList.Remove(component);
            drawableList = null;
            updateableList = null;
        }

        public abstract void animationCompleted(Object source, Animators.AnimationCompletedEventArgs eventArgs);



		/// <summary>
		/// Draws the GraphicsDevice.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Draw(GameTime gameTime)
		{
            // Same splash check as in Update, so drawing and updating switch over together.
            if ((DateTime.Now - splashScreenStartTime) < splashScreen.getDuration())
            {
                splashScreen.draw();
                base.Draw(gameTime);
                return;
            }

            // Set on every frame because SpriteBatch drawing changes render states, including
            // culling.
            setRenderState(graphicsDevice);
            GraphicsDevice.Clear(Color.Black);

            drawComponents(gameTime);
			// Drawn after the scene so the title text overlays it.
			drawTitle(gameTime, titleAppearsEveryMins);
            helpers.draw(camera, effects, gameTime);

			base.Draw(gameTime);

		}



        /// <summary>
		/// Sets the presentation parameters used when the graphics device is created.
		/// </summary>
		void PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs @event)
        {
            // Fills in the parameters the device will be created with; changes made here decide
            // the back buffer and multisampling.
            PresentationParameters presentationParameters = @event.GraphicsDeviceInformation.PresentationParameters;
            DisplayMode currentDisplayMode = graphicsAdapter.CurrentDisplayMode;

            setMultiSamplingType(presentationParameters);

            // Full screen matches the desktop mode exactly, so no mode change takes place, and
            // width and height follow it for title placement.
            if (this.isPreview == false)
            {
                presentationParameters.BackBufferFormat = currentDisplayMode.Format;
                presentationParameters.BackBufferWidth = currentDisplayMode.Width;
                presentationParameters.BackBufferHeight = currentDisplayMode.Height;
                this.width = currentDisplayMode.Width;
                this.height = currentDisplayMode.Height;
            }
        }



        /// <summary>
        /// Tries sample counts from highest to lowest and returns the first one the hardware
        /// accepts for the current display format, or None.
        /// </summary>
        private MultiSampleType computeMultiSampleType(GraphicsAdapter graphicsAdapter, bool isFullScreen)
        {
            SurfaceFormat surfaceFormat = graphicsAdapter.CurrentDisplayMode.Format;

            if ( graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.SixteenSamples) )
            {
                return MultiSampleType.SixteenSamples;
            }
            else if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.FourteenSamples))
            {
                return MultiSampleType.FourteenSamples;
            }
            else if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.TwelveSamples))
            {
                return MultiSampleType.TwelveSamples;
            }
            else if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.TenSamples))
            {
                return MultiSampleType.TenSamples;
            }
            else if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.EightSamples))
            {
                return MultiSampleType.EightSamples;
            }
            else if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.FourSamples))
            {
                return MultiSampleType.FourSamples;
            }
            else if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, isFullScreen, MultiSampleType.TwoSamples))
            {
                return MultiSampleType.TwoSamples;
            }

            return MultiSampleType.None;
        }



        private static List<IDrawable> createDrawableList(List<Component> componentList)
		{
			List<IDrawable> drawableList = new List<IDrawable>();

			foreach (Component component in componentList)
			{
				if (component is IDrawable)
				{
					drawableList.Add((IDrawable)component);
				}
			}

			return drawableList;
		}



        private static List<IUpdateable> createUpdateableList(List<Component> componentList)
		{
			List<IUpdateable> updateableList = new List<IUpdateable>();

			foreach (Component component in componentList)
			{
				if (component is IUpdateable)
				{
					updateableList.Add((IUpdateable)component);
				}
			}

			return updateableList;
		}



        private void drawComponents(GameTime gameTime)
		{

			// drawableList is rebuilt lazily after register or unregister.
			if (drawableList == null)
			{
				drawableList = createDrawableList(componentList);
			}

			// Draw opaque stuff
			foreach (IDrawable drawableObject in drawableList)
			{
                drawableObject.draw(camera, effects, TTransparencyHandling.TransparencyHandling.DrawOpaque);
			}

			// Draw transparent stuff
			foreach (IDrawable drawableObject in drawableList)
			{
				drawableObject.draw(camera, effects, TTransparencyHandling.TransparencyHandling.DrawTransparent);
			}
		}

        public string getContentRootDirectoryName()
        {
            return contentRootDirectoryName;
        }

        public string getEffectsFileName()
        {
            return effectsFileName;
        }

        private void drawTitle(GameTime gameTime, int minutes)
        {

            if (neverShowTitle) return;

            float opacity;
			int delaySeconds;
			int milliSecs;
			TimeSpan actualTimeSpan;

			// A fixed time of minute "minutes" plus 20 seconds gives delay 7 with the default
			// values, which lies in the fully visible window.
			if (alwaysShowTitle)
			{
				actualTimeSpan = new TimeSpan(0, minutes, 20);
			}
			else
			{
				actualTimeSpan = gameTime.TotalRealTime;
			}

			// Only Minutes, 0 to 59, is used, so whole hours are ignored; a value of 0 for minutes
			// would cause a divide by zero.
			if (actualTimeSpan.Minutes % minutes != 0)
			{
				return;
			}

			// Whole seconds since the title delay ended; negative before it ends.
			delaySeconds = (actualTimeSpan.Seconds - titleDelaySeconds);
			// Milliseconds since the fade-in started; for example, at 15.5 s this is 2*1000+500 =
			// 2500, which gives an opacity of 0.5 over the 5 s fade.
			milliSecs = delaySeconds * 1000 + actualTimeSpan.Milliseconds;

			// Outside the three phases every line is still drawn, but at opacity 0.
			opacity = 0;
			if (delaySeconds >= 0 && delaySeconds < titleFadeInSeconds)
			{
				// Fade in
				opacity = (float)milliSecs / (titleFadeInSeconds * 1000);
			}
			else if (delaySeconds >= titleFadeInSeconds && delaySeconds < (titleFadeInSeconds + titleVisibleSeconds))
			{
				// Fully visible
				opacity = 1;
			}
			else if (delaySeconds >= (titleFadeInSeconds + titleVisibleSeconds) && delaySeconds < (titleFadeInSeconds + titleVisibleSeconds + titleFadeOutSeconds))
			{
				// Fade out
				opacity = 1 - (float)(milliSecs - (titleFadeInSeconds + titleVisibleSeconds) * 1000) / (titleFadeOutSeconds * 1000);
			}

			titleLine1.draw(opacity);
			titleLine2.draw(opacity);
			subtitleLine.draw(opacity);
            creditsLine1.draw(opacity);
            creditsLine2.draw(opacity);
            creditsLine3.draw(opacity);
			creditsLine4.draw(opacity);
		}



        /// <summary>
		/// Handles input from Mouse, Keyboard, and GamePad devices.  If a change
		/// is detected, the game will exit if not in preview mode.
		/// </summary>
		private void handleInput()
		{
			// Gamepad state is read but not checked.
			GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
			KeyboardState keyboardState = Keyboard.GetState();
			MouseState mouseState = Mouse.GetState();

			// Keyboard
			if (keyboardState.IsKeyDown(Keys.Space))
			{
				return;
			}
			if (isPreview == false)
			{
				if (keyboardState.GetPressedKeys().Length > 0)
				{
					Exit();
				}
			}
            // Mouse checks apply only in full screen, because in a window the mouse moves
            // normally.
            if (isPreview || graphicsDeviceManager.IsFullScreen == false)
            {
                return;
            }

            // Mouse
            if (mouseState.LeftButton == ButtonState.Pressed ||
                mouseState.MiddleButton == ButtonState.Pressed ||
                mouseState.RightButton == ButtonState.Pressed ||
                mouseState.XButton1 == ButtonState.Pressed ||
                mouseState.XButton2 == ButtonState.Pressed ||
                mouseState.ScrollWheelValue != this.originalScrollWheelValue ||
                mouseState.X != this.originalMouseX ||
                mouseState.Y != this.originalMouseY)
            {
                Exit();
            }
        }




		/// <summary>
		/// Sets the multisampling setting, making jaggies a little less prevalent.
		/// </summary>
		private void setMultiSamplingType(PresentationParameters presentationParameters)
		{
            // Multisampling is chosen per adapter and mode; quality level 0 is always valid for a
            // supported type.
            presentationParameters.MultiSampleType = computeMultiSampleType(graphicsAdapter, graphicsDeviceManager.IsFullScreen);
			presentationParameters.MultiSampleQuality = 0;
		}



        private void setRenderState(GraphicsDevice graphicsDevice)
        {
            RenderState renderState = graphicsDevice.RenderState;
            renderState.MultiSampleAntiAlias = true;
            // No culling, so models are visible from both sides.
            renderState.CullMode = CullMode.None;
        }

        public void setContentRootDirectoryName(string contentRootDirectoryName)
        {
            this.contentRootDirectoryName = contentRootDirectoryName;
        }

        public void setEffectsFileName(string effectsFileName)
        {
            this.effectsFileName = effectsFileName;
        }



		/// <summary>
		/// This method is called once each frame, and is designed to allow easy
		/// extension of our game code - allowing different developers to work
		/// on different aspects of the game and easily integrate their work
		/// into the project while avoiding conflicts.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected abstract void update(GameTime gameTime);



        private void updateComponents(GameTime gameTime)
        {
            foreach (Component component in componentList)
            {
                if (component is IUpdateable)
                {
                    ((IUpdateable)component).update(gameTime);
                }
            }
        }



        private bool validateGraphicsDevice(GraphicsDevice graphicsDevice)
        {

            // Each check stops at the first failure, so at most one missing capability is reported
            // to the console.
            GraphicsDeviceCapabilities capabilities = graphicsDevice.GraphicsDeviceCapabilities;

            // PointSize
            bool result = validateParameter("MaxPointSize", capabilities.MaxPointSize, 3);
            // TextureHeight
            result = result && validateParameter("MaxTextureHeight", capabilities.MaxTextureHeight, WindowSizeX);
            // TextureWidth
            result = result && validateParameter("MaxTextureWidth", capabilities.MaxTextureWidth, WindowSizeX);
            // PixelShaderVersion
            result = result && validateParameter("PixelShaderVersion", capabilities.PixelShaderVersion, new Version(2, 0));
            // VertexShaderVersion
            result = result && validateParameter("VertexShaderVersion", capabilities.VertexShaderVersion, new Version(2, 0));

            // PixelFormat
            result = result && validateParameter("DeclarationTypeCapabilities.SupportsRgba32", capabilities.DeclarationTypeCapabilities.SupportsRgba32, true);


            return result;
        }



        /// <summary>
        /// Capabilities are compared as at-least; 3 for MaxPointSize means points of size 3 or more
        /// must be supported.
        /// </summary>
        private bool validateParameter(string parameter, float supportedValue, int requiredValue)
        {
            bool result = (supportedValue >= requiredValue);

            if (result == false)
            {
                Console.WriteLine( parameter + ": " + supportedValue + " supported, " + requiredValue + " required.");
            }

            return result;
        }



        private bool validateParameter(string parameter, Version supportedValue, Version requiredValue)
        {
            bool result = (supportedValue >= requiredValue);

            if (result == false)
            {
                Console.WriteLine( parameter + ": " + supportedValue + " supported, " + requiredValue + " required.");
            }

            return result;
        }



        private bool validateParameter(string parameter, bool supportedValue, bool requiredValue)
        {
            bool result = (supportedValue == requiredValue);

            if (result == false)
            {
                Console.WriteLine( parameter + ": " + supportedValue + " supported, " + requiredValue + " required.");
            }

            return result;
        }



        // --------------------------------------------------------------------
        // Window functions
        // --------------------------------------------------------------------

        /// <summary>
        /// The <see cref="SetWindowLong" /> function changes an attribute of the specified window.
        /// </summary>
        /// <param name="windowHandle">Handle to the window.</param>
        /// <param name="index">The zero-based offset to the value to be set.</param>
        /// <param name="newValue">The replacement value.</param>
        /// <returns>If the function succeeds, the return value is the previous value of the specified offset. If the function fails, the return value is zero.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern Int32 SetWindowLong(IntPtr windowHandle, Int32 index, Int32 newValue);

        /// <summary>
        /// The <see cref="SetWindowPos" /> function changes the size, position, and Z order of a child, pop-up, or top-level window.
        /// </summary>
        /// <param name="windowHandle">A handle to the window.</param>
        /// <param name="insertAfter">A handle to the window to precede the positioned window in the Z order.</param>
        /// <param name="x">The new position of the left side of the window, in client coordinates.</param>
        /// <param name="y">The new position of the top of the window, in client coordinates.</param>
        /// <param name="width">The new width of the window, in pixels.</param>
        /// <param name="height">The new height of the window, in pixels.</param>
        /// <param name="flags">The window sizing and positioning flags.</param>
        /// <returns>If the function succeeds, the return value is nonzero.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern Int32 SetWindowPos(IntPtr windowHandle, IntPtr insertAfter, Int32 x, Int32 y, Int32 width, Int32 height, Int32 flags);

        /// <summary>
        /// The <see cref="IsWindowVisible" /> function retrieves the visibility state of the specified window.
        /// </summary>
        /// <param name="windowHandle">Handle to the window to test.</param>
        /// <returns>If the specified window, its parent window, its parent's parent window, and so forth, have the WS_VISIBLE style, the return value is nonzero. Otherwise, the return value is zero.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool IsWindowVisible(IntPtr windowHandle);
	}
}
