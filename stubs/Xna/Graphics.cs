// Stand-in for the XNA Framework 3.1: the graphics device and its settings. The device keeps a
// System.Drawing back buffer that Present paints into the window; it does not render 3D primitives.
using System;
using System.Windows.Forms;
using Drawing = System.Drawing;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat { Color }

    public enum DeviceType { Hardware }

    public enum MultiSampleType { None, TwoSamples, FourSamples, EightSamples, TenSamples, TwelveSamples, FourteenSamples, SixteenSamples }

    public enum CullMode { None }

    public enum Blend { One }

    public enum BlendFunction { Add }

    public enum PrimitiveType { PointList, TriangleList }

    public enum VertexElementFormat { Single, Vector2, Vector3, Color }

    public enum VertexElementMethod { Default }

    public enum VertexElementUsage { Position, Color, PointSize, TextureCoordinate }

    public struct Color
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public Color(float r, float g, float b) : this()
        {
            R = ToByte(r);
            G = ToByte(g);
            B = ToByte(b);
            A = 255;
        }

        private static byte ToByte(float value)
        {
            return (byte)Math.Round(255 * Math.Max(0f, Math.Min(1f, value)));
        }

        private static Color Named(Drawing.Color color)
        {
            return new Color { R = color.R, G = color.G, B = color.B, A = color.A };
        }

        internal Drawing.Color ToDrawing()
        {
            return Drawing.Color.FromArgb(A, R, G, B);
        }

        public static Color Black { get { return Named(Drawing.Color.Black); } }
        public static Color Blue { get { return Named(Drawing.Color.Blue); } }
        public static Color Gray { get { return Named(Drawing.Color.Gray); } }
        public static Color Green { get { return Named(Drawing.Color.Green); } }
        public static Color LightBlue { get { return Named(Drawing.Color.LightBlue); } }
        public static Color LightGray { get { return Named(Drawing.Color.LightGray); } }
        public static Color LightGreen { get { return Named(Drawing.Color.LightGreen); } }
        public static Color MidnightBlue { get { return Named(Drawing.Color.MidnightBlue); } }
        public static Color Orange { get { return Named(Drawing.Color.Orange); } }
        public static Color Red { get { return Named(Drawing.Color.Red); } }
        public static Color SlateGray { get { return Named(Drawing.Color.SlateGray); } }
        public static Color White { get { return Named(Drawing.Color.White); } }
    }

    public class DisplayMode
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public SurfaceFormat Format { get; internal set; }
    }

    public class GraphicsAdapter
    {
        private static readonly GraphicsAdapter defaultAdapter = new GraphicsAdapter();

        public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }

        /// <summary>
        /// The primary screen's size.
        /// </summary>
        public DisplayMode CurrentDisplayMode
        {
            get
            {
                Drawing.Rectangle bounds = Screen.PrimaryScreen.Bounds;
                return new DisplayMode { Width = bounds.Width, Height = bounds.Height, Format = SurfaceFormat.Color };
            }
        }

        /// <summary>
        /// The stand-in device has no multisampling.
        /// </summary>
        public bool CheckDeviceMultiSampleType(DeviceType deviceType, SurfaceFormat surfaceFormat, bool isFullScreen, MultiSampleType sampleType)
        {
            // XNA asks the hardware, but this stub reports only None as supported, whatever the
            // device type, format or window mode. Callers that look for the best multisample type
            // therefore always end up with None.
            return sampleType == MultiSampleType.None;
        }
    }

    public class PresentationParameters
    {
        public SurfaceFormat BackBufferFormat { get; set; }
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
    }

    public struct Viewport
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class RenderState
    {
        /// <summary>
        /// These states are only stored. Unlike XNA's, nothing reads them, and they change no
        /// drawing.
        /// </summary>
        public bool MultiSampleAntiAlias { get; set; }
        public CullMode CullMode { get; set; }
        public bool PointSpriteEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public BlendFunction BlendFunction { get; set; }
    }

    /// <summary>
    /// What the stand-in device offers.
    /// </summary>
    public class GraphicsDeviceCapabilities
    {
        public struct DeclarationTypeCaps
        {
            public bool SupportsRgba32 { get { return true; } }
        }

        /// <summary>
        /// XNA reads these limits from the adapter. Here they are fixed, so code that sizes point
        /// sprites or textures against them sees the same limits on every machine.
        /// </summary>
        public float MaxPointSize { get { return 64; } }
        public int MaxTextureWidth { get { return 8192; } }
        public int MaxTextureHeight { get { return 8192; } }
        public Version PixelShaderVersion { get { return new Version(3, 0); } }
        public Version VertexShaderVersion { get { return new Version(3, 0); } }
        public DeclarationTypeCaps DeclarationTypeCapabilities { get { return new DeclarationTypeCaps(); } }
    }

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat, VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex) : this()
        {
            Stream = stream;
            Offset = offset;
            VertexElementFormat = elementFormat;
            VertexElementMethod = elementMethod;
            VertexElementUsage = elementUsage;
            UsageIndex = usageIndex;
        }

        public short Stream { get; set; }
        public short Offset { get; set; }
        public VertexElementFormat VertexElementFormat { get; set; }
        public VertexElementMethod VertexElementMethod { get; set; }
        public VertexElementUsage VertexElementUsage { get; set; }
        public byte UsageIndex { get; set; }
    }

    public class VertexDeclaration
    {
        private readonly VertexElement[] elements;

        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            if (graphicsDevice == null)
                throw new ArgumentNullException("graphicsDevice");
            this.elements = (VertexElement[])elements.Clone();
        }

        public VertexElement[] GetVertexElements()
        {
            return (VertexElement[])elements.Clone();
        }
    }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public static readonly VertexElement[] VertexElements = {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Vector2, VertexElementMethod.Default, VertexElementUsage.TextureCoordinate, 0)
        };
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        public static readonly VertexElement[] VertexElements = {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0)
        };
    }

    public class GraphicsDevice
    {
        private readonly IntPtr windowHandle;
        private readonly RenderState renderState = new RenderState();
        private readonly GraphicsDeviceCapabilities capabilities = new GraphicsDeviceCapabilities();
        internal Drawing.Bitmap backBuffer;

        public GraphicsDevice(GraphicsAdapter adapter, DeviceType deviceType, IntPtr renderWindowHandle, PresentationParameters presentationParameters)
        {
            windowHandle = renderWindowHandle;
            Reset(presentationParameters);
        }

        public PresentationParameters PresentationParameters { get; private set; }
        public Viewport Viewport { get; set; }
        public RenderState RenderState { get { return renderState; } }
        public VertexDeclaration VertexDeclaration { get; set; }
        public GraphicsDeviceCapabilities GraphicsDeviceCapabilities { get { return capabilities; } }

        /// <summary>
        /// A new back buffer of the presentation size, and a viewport over all of it.
        /// </summary>
        public void Reset(PresentationParameters presentationParameters)
        {
            PresentationParameters = presentationParameters;
            if (backBuffer != null)
                backBuffer.Dispose();
            backBuffer = new Drawing.Bitmap(presentationParameters.BackBufferWidth, presentationParameters.BackBufferHeight);
            Viewport = new Viewport { Width = presentationParameters.BackBufferWidth, Height = presentationParameters.BackBufferHeight };
        }

        public void Clear(Color color)
        {
            using (Drawing.Graphics graphics = Drawing.Graphics.FromImage(backBuffer))
                graphics.Clear(color.ToDrawing());
        }

        /// <summary>
        /// Paints the back buffer into the window's client area.
        /// </summary>
        public void Present()
        {
            Control window = Control.FromHandle(windowHandle);
            if (window == null || window.IsDisposed)
                return;
            using (Drawing.Graphics graphics = window.CreateGraphics())
                graphics.DrawImage(backBuffer, window.ClientRectangle);
        }

        /// <summary>
        /// Checks its arguments as XNA does; the stand-in draws no primitives.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct
        {
            if (vertexData == null)
                throw new ArgumentNullException("vertexData");
            if (VertexDeclaration == null)
                throw new InvalidOperationException("A valid vertex declaration must be set before drawing.");
            int vertexCount = primitiveType == PrimitiveType.TriangleList ? primitiveCount * 3 : primitiveCount;
            if (primitiveCount <= 0 || vertexOffset < 0 || vertexOffset + vertexCount > vertexData.Length)
                throw new ArgumentOutOfRangeException("primitiveCount");
        }
    }
}
