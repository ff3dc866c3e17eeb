/*
 * Tests of 2D output, checked by reading pixels from the stub device's back buffer or by comparing
 * computed layout. The screen saver's private title methods are called by reflection at chosen
 * clock times to check when the title appears and fades. A progress bar is stepped until it
 * refuses a step. A splash screen is loaded from a temporary content folder and its bar and
 * message layout is traced for three image sizes. A message's origin is checked against the
 * measured, scaled text size.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Basics;
using Draranor.SplashScreens;
using Xunit;
using Bitmap = System.Drawing.Bitmap;

namespace CombatTraining.Tests
{
    /// <summary>
    /// What is drawn in 2D: the title, the progress bar and the splash screen's message.
    /// </summary>
    public class ScreenTests
    {
        private readonly GraphicsDevice device = TestSupport.Device(800, 600);
        private readonly SpriteFont font = TestSupport.Content(TestSupport.ContentDirectory).Load<SpriteFont>("TitleFont");

        /// <summary>
        /// Returns the largest red channel in the top-left width × height block. A black background
        /// gives 0, and any visible title raises it.
        /// </summary>
        private int brightestRed(int width, int height)
        {
            Bitmap backBuffer = device.backBuffer;
            int brightest = 0;
            for (int x = 0; x < width; ++x)
                for (int y = 0; y < height; ++y)
                    brightest = Math.Max(brightest, backBuffer.GetPixel(x, y).R);
            return brightest;
        }

        [Fact]
        public void TitleFadesInShowsFadesOutAndHidesInEachFifthMinute()
        {
            object screenSaver = TestSupport.ScreenSaver();
            TestSupport.Call(screenSaver, "createTitle", device, font, new Vector2(10, 10));
            Func<int, double, int> brightnessAt = (minute, second) => {
                // Clearing to black before each sample keeps one draw from showing in the next
                // sample.
                device.Clear(Color.Black);
                // Minutes and seconds become milliseconds of clock time. The test expects the
                // title in minute 5 but not in minute 6.
                TestSupport.Call(screenSaver, "drawTitle", TestSupport.At((minute * 60 + second) * 1000), 5);
                return brightestRed(200, 100);
            };

            int fadingIn = brightnessAt(5, 15.5), visible = brightnessAt(5, 20), fadingOut = brightnessAt(5, 30.5);
            // Half a second into the fade-in, the title must be between a fifth and a third as
            // bright as at full view.
            Assert.InRange(fadingIn, visible / 5, visible / 3);
            // The fade-out sample must match the fade-in sample within 3, so the two fades are
            // expected to mirror each other.
            Assert.InRange(fadingOut, fadingIn - 3, fadingIn + 3);
            Assert.True(visible > 150);
            Assert.Equal(0, brightnessAt(5, 12));
            Assert.Equal(0, brightnessAt(5, 40));
            Assert.Equal(0, brightnessAt(6, 20));
        }

        [Fact]
        public void ProgressBarFillsStepByStepAndRefusesMoreStepsThanDeclared()
        {
            // A 100 × 20 bar at the origin, declared with 2 steps.
            ProgressBar progressBar = new ProgressBar(device, new Point(0, 0), new Point(100, 20), 2);
            progressBar.setTextureName("CombatTrainingProgressBarTexture");
            progressBar.load(TestSupport.Content(TestSupport.ContentDirectory));

            progressBar.draw(true);
            progressBar.draw(true);
            Assert.Equal(System.Drawing.Color.White.ToArgb(), device.backBuffer.GetPixel(40, 10).ToArgb());
            // After two stepping draws, the bar is white at x = 40 but not at x = 60, so it is
            // filled to somewhere between them.
            Assert.NotEqual(System.Drawing.Color.White.ToArgb(), device.backBuffer.GetPixel(60, 10).ToArgb());
            progressBar.draw(true);
            // The third stepping draw is still accepted. The next draw, with no argument, must
            // throw InvalidDataException.
            Assert.Throws<InvalidDataException>(() => progressBar.draw());
        }

        [Theory]
        [InlineData(400, 300, 1f)]
        [InlineData(1600, 900, 0.5f)]
        [InlineData(1000, 1200, 0.5f)]
        public void SplashImageShrinksToFitAndMessageGoesUnderTheBar(int imageWidth, int imageHeight, float scale)
        {
            string directory = TestSupport.TemporaryDirectory();
            using (Bitmap image = new Bitmap(imageWidth, imageHeight))
                image.Save(Path.Combine(directory, "Splash.png"), ImageFormat.Png);
            // The splash screen loads its bar texture as progressBarTexture, so the shared texture
            // is copied under that name.
            File.Copy(Path.Combine(TestSupport.ContentDirectory, "CombatTrainingProgressBarTexture.png"), Path.Combine(directory, "progressBarTexture.png"));
            // The image must fit the 800 × 600 screen. 400 × 300 fits at scale 1. 1600 × 900 needs
            // min(800/1600, 600/900) = 0.5. 1000 × 1200 needs min(0.8, 0.5) = 0.5.
            ImageSplashScreen splashScreen = new ImageSplashScreen(device, null, font, false, new Point(800, 600), TimeSpan.Zero, "Splash", 9);

            splashScreen.load(TestSupport.Content(directory));

            Point barSize = new Point((int)(400 * scale), (int)(22 * scale));
            // 35 and 75 (scaled) in from the drawn image's lower right corner.
            Point barPosition = new Point((int)((800 + imageWidth * scale) / 2 - barSize.X - 35 * scale), (int)((600 + imageHeight * scale) / 2 - barSize.Y - 75 * scale));
            Assert.Equal(barSize, splashScreen.getProgressBar().getSize());
            Assert.Equal(barPosition, splashScreen.getProgressBar().getPosition());
            Message message = splashScreen.getMessage();
            // The message sits 5 (scaled) below the bar. In the 0.5 case that is 476 + 11 + 2.5 =
            // 489.5, truncated to 489.
            Assert.Equal(new Point(barPosition.X, (int)(barPosition.Y + barSize.Y + 5 * scale)), message.getPosition());
            Assert.Equal(0.5f * scale, message.getScale());
            Assert.Equal(Origin.TopLeft, message.getOrigin());
        }

        [Fact]
        public void SplashScreenDrawsBeforeAnyMessageIsSet()
        {
            // This is the other constructor, with no message ever set. The test passes if load and
            // draw throw nothing.
            ImageSplashScreen splashScreen = new ImageSplashScreen(device, null, font, new Point(800, 600), false, TimeSpan.Zero, "CombatTrainingTitle");
            splashScreen.load(TestSupport.Content(TestSupport.ContentDirectory));

            splashScreen.draw();
        }

        [Theory]
        [InlineData(Origin.TopLeft, 0, 0)]
        [InlineData(Origin.MiddleLeft, 0, 0.5)]
        [InlineData(Origin.BottomLeft, 0, 1)]
        [InlineData(Origin.TopCenter, 0.5, 0)]
        [InlineData(Origin.MiddleCenter, 0.5, 0.5)]
        [InlineData(Origin.BottomCenter, 0.5, 1)]
        [InlineData(Origin.TopRight, 1, 0)]
        [InlineData(Origin.MiddleRight, 1, 0.5)]
        [InlineData(Origin.BottomRight, 1, 1)]
        public void MessageOriginAnchorsTheScaledTextAtItsPosition(Origin origin, double shareOfWidth, double shareOfHeight)
        {
            Message message = new Message(device, null, font, 2);
            message.setText("Loading Viper ...");
            // The expected size is the font's measurement times the message's scale of 2.
            Vector2 size = font.MeasureString("Loading Viper ...") * 2;

            // The private method is called by reflection. It should return the top-left corner
            // that puts the chosen anchor at (400, 300).
            Vector2 topLeft = (Vector2)TestSupport.Call(message, "calculateMessageOrigin", "Loading Viper ...", new Vector2(400, 300), origin);

            // Each anchor moves the corner left and up by its share of the scaled size.
            // BottomRight gives (400 − w, 300 − h), and MiddleCenter gives (400 − w/2, 300 − h/2).
            Assert.Equal(400 - size.X * shareOfWidth, topLeft.X, 3);
            Assert.Equal(300 - size.Y * shareOfHeight, topLeft.Y, 3);
        }
    }
}
