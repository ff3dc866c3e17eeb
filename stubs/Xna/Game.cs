// Stand-in for the XNA Framework 3.1: the game, its window, its clock and the graphics device manager.
// The window is a Windows Forms form; the loop runs its events, Update, Draw and Present at about 60 Hz.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }

    public class GameTime
    {
        public GameTime() : this(TimeSpan.Zero, TimeSpan.Zero)
        {
        }

        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
        }

        public TimeSpan TotalRealTime { get; private set; }
        public TimeSpan ElapsedRealTime { get; private set; }
    }

    public class GameWindow
    {
        private readonly IntPtr handle;

        internal GameWindow(Form form)
        {
            handle = form.Handle;
        }

        /// <summary>
        /// The window's handle for its whole life, also once the window is gone.
        /// </summary>
        public IntPtr Handle { get { return handle; } }
    }

    public class GraphicsDeviceInformation
    {
        public PresentationParameters PresentationParameters { get; set; }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation graphicsDeviceInformation)
        {
            GraphicsDeviceInformation = graphicsDeviceInformation;
        }

        public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }
    }

    public class GraphicsDeviceManager
    {
        private readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsDeviceManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        public GraphicsDevice GraphicsDevice { get; private set; }
        public bool IsFullScreen { get; set; }
        public bool PreferMultiSampling { get; set; }
        public bool SynchronizeWithVerticalRetrace { get; set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }

        internal void CreateDevice()
        {
            GraphicsDevice = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, DeviceType.Hardware, game.Window.Handle, prepareSettings());
        }

        /// <summary>
        /// Applies the preferred back buffer size, after PreparingDeviceSettings had its say.
        /// </summary>
        public void ApplyChanges()
        {
            GraphicsDevice.Reset(prepareSettings());
        }

        private PresentationParameters prepareSettings()
        {
            PresentationParameters presentationParameters = new PresentationParameters {
                BackBufferFormat = SurfaceFormat.Color,
                BackBufferWidth = PreferredBackBufferWidth,
                BackBufferHeight = PreferredBackBufferHeight
            };
            if (PreparingDeviceSettings != null)
                PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(
                    new GraphicsDeviceInformation { PresentationParameters = presentationParameters }));
            game.placeWindow(IsFullScreen, presentationParameters.BackBufferWidth, presentationParameters.BackBufferHeight);
            return presentationParameters;
        }
    }

    public class Game : IDisposable
    {
        private const int FrameMilliseconds = 16;
        private readonly Form form;
        private bool exitRequested;
        internal GraphicsDeviceManager graphicsDeviceManager;

        /// <summary>
        /// Creates the window at once, so its handle is valid before Run.
        /// </summary>
        public Game()
        {
            form = new Form();
            form.KeyDown += (sender, eventArgs) => Keyboard.heldKeys.Add((Input.Keys)eventArgs.KeyValue);
            form.KeyUp += (sender, eventArgs) => Keyboard.heldKeys.Remove((Input.Keys)eventArgs.KeyValue);
            form.MouseWheel += (sender, eventArgs) => Mouse.scrollWheelValue += eventArgs.Delta;
            Mouse.window = form;
            Window = new GameWindow(form);
            Content = new ContentManager(null);
        }

        public GameWindow Window { get; private set; }
        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get { return graphicsDeviceManager.GraphicsDevice; } }

        /// <summary>
        /// Full screen is a borderless window over the whole screen; otherwise the client area
        /// takes the back buffer's size.
        /// </summary>
        internal void placeWindow(bool isFullScreen, int width, int height)
        {
            if (isFullScreen)
            {
                form.FormBorderStyle = FormBorderStyle.None;
                form.Bounds = Screen.PrimaryScreen.Bounds;
            }
            else
                form.ClientSize = new System.Drawing.Size(width, height);
        }

        public void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            graphicsDeviceManager.CreateDevice();
            form.Show();
            Initialize();
            TimeSpan lastFrame = clock.Elapsed;
            while (!exitRequested)
            {
                Application.DoEvents();
                // Closed, or destroyed from outside, as when a preview's host window is closed.
                if (form.IsDisposed || !form.IsHandleCreated || !form.Visible)
                    break;
                TimeSpan now = clock.Elapsed;
                GameTime gameTime = new GameTime(now, now - lastFrame);
                lastFrame = now;
                Update(gameTime);
                Draw(gameTime);
                GraphicsDevice.Present();
                int rest = FrameMilliseconds - (int)(clock.Elapsed - now).TotalMilliseconds;
                if (rest > 0)
                    Thread.Sleep(rest);
            }
        }

        /// <summary>
        /// Asks the loop to end after the current frame.
        /// </summary>
        public void Exit()
        {
            exitRequested = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Dispose()
        {
            form.Dispose();
        }
    }
}
