using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Basics;
using Draranor.Cameras;
using Draranor.Components.Actors;
using Draranor.Components.Requisites;
using Draranor.Animators;
using Draranor.SplashScreens;
using Draranor.Interfaces;

namespace Draranor.ScreenSaver
{
	/// <summary>
	/// Combat training screen saver.
	/// </summary>
	public class CombatTrainingScreenSaver:ScreenSaver
	{
		//
		// Constructors
		//

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public CombatTrainingScreenSaver():this(false, 0, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatTrainingScreenSaver"/> class.
		/// </summary>
		/// <param name="isPreview">If set to <c>true</c> to run in preview mode.</param>
		public CombatTrainingScreenSaver(bool isPreview, int width, int height):
			base(isPreview, width, height)
		{
			// Set the content root directory name for the screen saver.
			setContentRootDirectoryName("CombatTrainingContent_v2-1");
		}

		/// <summary>
		/// Creates a camera.
		/// </summary>
		/// <returns>The new camera.</returns>
		protected override Camera createCamera(GameTime gameTime)
		{
			int cameraIndex;

			VesselAnimator viper2Animator=viper2.getAnimator();

			do
			{
				// Picks 0 to 8 and never the same index twice in a row. Indices 3 to 8 all give
				// the chase camera, so it is chosen most often. Because the last index starts at
				// 0, the first pick is never the cockpit.
				cameraIndex=randomGenerator.Next(0, 9);
			} while (cameraIndex==lastCameraRandomNumber);
			
			lastCameraRandomNumber=cameraIndex;
			
			if(cameraIndex==0) // Cockpit camera
			{
				cameraSettingExpirationType=ExpirationType.Lifetime;
				// A lifetime of 3 to 8 seconds, from milliseconds counted in ticks.
				cameraSettingExpirationTime=gameTime.TotalRealTime
					+new TimeSpan(randomGenerator.Next(3000, 8000)*TimeSpan.TicksPerMillisecond);

				return createCockpitCamera(viper2Animator);
			}
			else if(cameraIndex==1) // Front camera
			{
				cameraSettingExpirationType=ExpirationType.Lifetime;
				cameraSettingExpirationTime=gameTime.TotalRealTime
					+new TimeSpan(randomGenerator.Next(3000, 8000)*TimeSpan.TicksPerMillisecond);

				return createFrontCamera(viper2Animator);
			}
			else if(cameraIndex==2) // Cannon camera
			{
				cameraSettingExpirationType=ExpirationType.Lifetime;
				cameraSettingExpirationTime=gameTime.TotalRealTime
					+new TimeSpan(randomGenerator.Next(3000, 8000)*TimeSpan.TicksPerMillisecond);

				return createCannonCamera(viper2Animator);
			}
			else // Moving following camera
			{
				// The chase camera has no lifetime and is replaced once the viper is far enough
				// away.
				cameraSettingExpirationType=ExpirationType.Distance;

				return createMovingFollowerCamera(viper2Animator);
			}
		}

		/// <summary>
		/// Creates a cockpit camera.
		/// </summary>
		/// <param name="vesselAnimator">The vessel data provider.</param>
		/// <returns>The new camera.</returns>
		private Camera createCockpitCamera(VesselAnimator vesselAnimator)
		{
			Vector3 targetPosition=new Vector3(0f, 0.7f, -0.18f);
			Vector3 velocity;

			// A slow drift of up to ±6e-4 sideways and ±3e-4 vertically, with none along the view.
			velocity=new Vector3
				((float)(6e-4-randomGenerator.NextDouble()*12e-4),
				(float)(3e-4-randomGenerator.NextDouble()*6e-4), 0);

			return new CockpitCamera(graphicsDevice, 60,
				0.05f, 50000, targetPosition, targetPosition+Vector3.Forward,
				velocity, vesselAnimator, Vector3.Up);
		}

		/// <summary>
		/// Creates a cannon camera.
		/// </summary>
		/// <param name="vesselAnimator">The vesselAnimator.</param>
		/// <returns>The new camera.</returns>
		private Camera createCannonCamera(VesselAnimator vesselAnimator)
		{
			// The random signs pick one of the four corner positions around the viper.
			int xSign=randomGenerator.Next(2)==0? -1:1;
			int ySign=randomGenerator.Next(2)==0? -1:1;
			Vector3 targetPosition=new Vector3(xSign*0.8f, ySign*0.58f, 0.5f);
			Vector3 velocity;
			
			velocity=new Vector3
				((float)(2e-3-randomGenerator.NextDouble()*4e-3),
				(float)(1e-3-randomGenerator.NextDouble()*2e-3),
				(float)(5e-3-randomGenerator.NextDouble()*1e-2));

			return new CockpitCamera(graphicsDevice, 60,
				0.05f, 50000, targetPosition, targetPosition+Vector3.Forward,
				velocity, vesselAnimator, Vector3.Up);
		}

		/// <summary>
		/// Creates a front camera.
		/// </summary>
		/// <param name="vesselAnimator">The vesselAnimator.</param>
		/// <returns>The new camera.</returns>
		private Camera createFrontCamera(VesselAnimator vesselAnimator)
		{
			// The vessel distance ranges from -24 to -9 on Z, and the camera height from 4 to 10
			// units above it.
			Vector3 vesselPosition=new Vector3(0,0,(float)(-15*randomGenerator.NextDouble()-9));
			Vector3 targetDirection=new Vector3(0, 0.11f, 0.77f);
			Vector3 cameraUpDirection=Vector3.Up*
				(float)(6*randomGenerator.NextDouble()+4);
			Vector3 velocity=new Vector3
				((float)(0.15-randomGenerator.NextDouble()*0.3),
				(float)(0.15-randomGenerator.NextDouble()*0.3),
				(float)(0.15-randomGenerator.NextDouble()*0.3));

			return new CockpitCamera(graphicsDevice, 45,
				  1f, 50000, vesselPosition+cameraUpDirection,
				  targetDirection, velocity, vesselAnimator, cameraUpDirection);
		}

		/// <summary>
		/// Creates a moving follower camera.
		/// </summary>
		/// <param name="vesselAnimator">The vesselAnimator.</param>
		/// <returns>The new camera.</returns>
		private Camera createMovingFollowerCamera(VesselAnimator vesselAnimator)
		{
			// A random offset of up to ±32 on X, ±20 on Y and ±40 on Z from the viper.
			Vector3 cameraTargetOffset=new Vector3(
				(float)randomGenerator.NextDouble()*16-8,
				(float)randomGenerator.NextDouble()*10-5,
				(float)randomGenerator.NextDouble()*20-10)*4;							
			Vector3 targetPosition=vesselAnimator.getPosition()+cameraTargetOffset;

			// Places the camera ahead on the flight path, 40 to 50 times the speed along the
			// heading, so the viper flies past it.
			targetPosition+=(float)(randomGenerator.NextDouble()*20+80)
				*vesselAnimator.getDirection()*vesselAnimator.getSpeed()/2;

			Vector3 velocity=new Vector3
				((float)(0.1-randomGenerator.NextDouble()*0.2),
				(float)(0.1-randomGenerator.NextDouble()*0.2),
				(float)(0.1-randomGenerator.NextDouble()*0.2));

			return new MovingFollowerCamera(graphicsDevice, 45, 1, 50000,
				targetPosition, velocity, vesselAnimator, Vector3.Up);
		}

		/// <summary>
		/// Creates the scene components.
		/// </summary>
		protected override void createComponents()
		{
			// Scale 10000 makes the axes reach well past the carrier. They stay hidden unless
			// shown.
			helpers.showDimensions(ShowDimensions);
			helpers.setDimensionsPosition(Vector3.Zero);
			helpers.setDimensionsScale(10000);

			// Create the stars.
			stars=new Stars("Stars", graphicsDevice, StarDistance, StarCount);

			// Create the background image.
			galaxy=new BackgroundImage("Galaxy", graphicsDevice, "Galaxy",
				galaxyPosition, galaxyScale, galaxyRotation);

			VesselAnimator galacticaAnimator=new VesselAnimator(new Vector3(0, -120,-1000), 0,0,0,0);

			galactica=new VesselActor("Battlestar Galactica", graphicsDevice,
				"BattlestarGalacticaTos\\BattlestarGalacticaTos",
				GalacticaScale, galacticaAnimator);

			galactica.setLightSource(LightDirection, DiffuseColor, SpecularColor);

			VesselAnimator viper2Animator=new VesselAnimator(Vector3.Zero, 0, 0,0, 4);
			// The first manoeuvre is a long straight run. When it completes, the handler chains
			// the next random manoeuvre.
			viper2Animator.forward(new GameTime(), 15000, 1);
			viper2Animator.completed+=new CompletedEventHandler(animationCompleted);

			viper2=new VesselActor("Viper", graphicsDevice, "Viper2Tos\\Viper2Tos",
				ViperScale, new string[]{"glass"},
				viper2Animator,	Matrix.CreateRotationY(MathHelper.Pi));
			viper2.setBarycenterOffset(ViperBarycenterOffset*ViperScale);
			viper2.setLightSource(LightDirection, DiffuseColor, SpecularColor);

			beamsActivePairs=0;
			// Treated as the time of the last shot, so the first pair fires only after 30 seconds
			// of real time.
			beamsLastShotTime=new TimeSpan(0, 0, 0, 30);		

			// Create the beam pairs.
			for(int i=0; i<BeamsPairNumber; ++i)
			{
				// Beams start with the viper's speed plus 5, so they pull ahead of it.
				VesselAnimator animator=new VesselAnimator(viper2Animator.getPosition(), 0, 0, 0,
					viper2.getAnimator().getSpeed()+BeamsSpeed);
				beamsPairs[i]=new VesselActor("Beam pair "+i, graphicsDevice, "OrangeBeams",
					BeamsPairScale, animator);
				beamsPairs[i].setLightSource(LightDirection, DiffuseColor, SpecularColor);
				beamsPairs[i].setModelPositionOffset(BeamsPairOffset);
				// Pairs stay hidden until update fires them one by one.
				beamsPairs[i].setVisible(false);
			}
		}
	
		/// <summary>
		/// Creates the splash screen.
		/// </summary>
		/// <param name="isPreview">Is preview.</param>
		/// <returns></returns>
		protected override SplashScreen createSplashScreen(bool isPreview)
		{
			CombatTrainingSplashScreen splashScreen=new CombatTrainingSplashScreen(
				graphicsDevice, effects, titleFont, isPreview,
				new Point(width, height), new TimeSpan(0, 0, 0, 0, SplashScreenDuration),
				SplashScreenImageName, SplashScreenStepCount);

			splashScreen.getProgressBar().setTextureName(ProgressBarTextureName);
			splashScreen.load(contentManager);
	
			return splashScreen;
		}

		/// <summary>
		/// Creates the title.
		/// </summary>
		/// <param name="graphicsDevice">The graphics device.</param>
		/// <param name="titleFont">The title font.</param>
		/// <param name="titlePosition">The title position.</param>
		protected override void createTitle(GraphicsDevice graphicsDevice,
			SpriteFont titleFont, Vector2 titlePosition)
		{
			// Title.
			titleLine1=new SpriteText(graphicsDevice, "Combat",
				titleFont, 0.95f, titlePosition, true);
			// The second title line sits 24 px below the first, and the subtitle a further 26 px
			// below that.
			Vector2 line2Position=new Vector2();
			line2Position.X=titlePosition.X;
			line2Position.Y=titlePosition.Y+24;
			titleLine2=new SpriteText(graphicsDevice, "Training",
				titleFont, 0.95f, line2Position, true);
			line2Position.X=titlePosition.X;
			line2Position.Y=titlePosition.Y+24+26;
			subtitleLine=new SpriteText(graphicsDevice, "screen saver",
				titleFont, 0.64f, line2Position, true);

			// Credits.
			Vector2 line3Position=new Vector2();
			// Credits start 115 px to the right of the title, with lines 15 px apart.
			line3Position.X=titlePosition.X+115;
			line3Position.Y=titlePosition.Y+7;
			creditsLine1=new SpriteText(graphicsDevice, "Created by Robin Carter - Get it for free at http://screensavers.example",
				titleFont, 0.48f, line3Position, false);

			Vector2 line4Position=new Vector2();
			line4Position.X=titlePosition.X+115;
			line4Position.Y=titlePosition.Y+7+15;
			creditsLine2=new SpriteText(graphicsDevice, "Battlestar Galactica model by Dana Brooks  (minor modifications by Lee Harper)",
				titleFont, 0.48f, line4Position, false);

			Vector2 line5Position=new Vector2();
			line5Position.X=titlePosition.X+115;
			line5Position.Y=titlePosition.Y+7+30;
			creditsLine3=new SpriteText(graphicsDevice, "Viper TOS model by Sam Porter",
				titleFont, 0.48f, line5Position, false);

			Vector2 line6Position=new Vector2();
			line6Position.X=titlePosition.X+115;
			line6Position.Y=titlePosition.Y+7+45;
			creditsLine4=new SpriteText(graphicsDevice, "Galaxy image by NASA",
				titleFont, 0.48f, line6Position, false);
		}

		/// <summary>
		/// Updates the state of the screen saver.
		/// </summary>
		/// <param name="gameTime">The game time.</param>
		protected override void update(GameTime gameTime)
		{
			VesselAnimator viper2Animator=viper2.getAnimator();

			// Beams
			if(beamsActivePairs<BeamsPairNumber &&
				gameTime.TotalRealTime-beamsLastShotTime>BeamsPause)
			{
				VesselAnimator animator=beamsPairs[beamsActivePairs].getAnimator();

				animator.setPosition(viper2Animator.getPosition());
				animator.setYaw(viper2Animator.getYaw());
				animator.setPitch(viper2Animator.getPitch());
				animator.setRoll(viper2Animator.getRoll());
				
				beamsPairs[beamsActivePairs].setVisible(true);
				beamsActivePairs+=1;
				beamsLastShotTime=gameTime.TotalRealTime;
			}

			// A visible pair is reused once it is more than 500 units from the camera. It then
			// shares the same pause so that shots stay at least 70 ms apart.
			for(int i=0; i<BeamsPairNumber; ++i)
			{
				if(beamsPairs[i].getVisible())
				{
					VesselAnimator animator=beamsPairs[i].getAnimator();

					// Shoot a beam pair again once it is far away from the camera.
					if(Vector3.Distance(animator.getPosition(), camera.getPosition())>500
						&&gameTime.TotalRealTime-beamsLastShotTime>BeamsPause)
					{
						animator.setPosition(viper2Animator.getPosition());
						animator.setYawPitchRoll(viper2Animator.getYawPitchRoll());
						beamsLastShotTime=gameTime.TotalRealTime;
					}
				}
			}

			// Create a new camera when the current one is no longer valid.
			bool newCamera=false;

			// Chase cameras expire at 250 units from the viper, the others at their set time. Any
			// other type throws.
			if(cameraSettingExpirationType==ExpirationType.Distance)
			{
				newCamera=Vector3.Distance(viper2Animator.getPosition(),
					camera.getPosition())>250;
			}
			else if(cameraSettingExpirationType==ExpirationType.Lifetime)
				newCamera=gameTime.TotalRealTime>cameraSettingExpirationTime;
			else
				throw new System.IO.InvalidDataException("Invalid camera expiration type "
					+"'"+cameraSettingExpirationType+"'.");
			
			if(newCamera==true)
				camera=createCamera(gameTime);
		}
	
		/// <summary>
		/// Launches the next animation when one is completed.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="eventArgs">The <see cref="Draranor.Animators.AnimationCompletedEventArgs">AnimationCompletedEventArgs</see> instance containing the event data.</param>
		public override void animationCompleted(object source, AnimationCompletedEventArgs eventArgs)
		{
			// Lets animations complete, launch the next one.
			VesselAnimator animator=viper2.getAnimator();

			// Animation 0 to 3, distance 0 to 400 in steps of 100, and level 1 to 3. The direction
			// ends up as ±1 or ±2 quarter turns.
			int animationNumber=randomGenerator.Next(4);
			int meters=randomGenerator.Next(5)*100;
			int level=randomGenerator.Next(3)+1;
			int direction=randomGenerator.Next(1, 3);

			if(randomGenerator.Next(2)==1)
				direction=-direction;

			// A higher level turns and climbs faster. A roll at level 1, 2 or 3 runs at rate 1.0,
			// 0.75 or about 0.67.
			if(animationNumber==0)
				animator.turn(eventArgs.gameTime, -MathHelper.PiOver2*direction, 0.01f*level);
			else if(animationNumber==1)
				animator.roll(eventArgs.gameTime, MathHelper.PiOver2*direction,
					(0.5f/level)+0.5f);
			else if(animationNumber==2)
				animator.climb(eventArgs.gameTime, MathHelper.PiOver2*direction, 0.1f*level);
			else if(animationNumber==3)
				animator.forward(eventArgs.gameTime, meters, animator.getSpeed());
			else
				throw new System.IO.InvalidDataException("Invalid random value for animation");
		}

		#region Fields

		/// <summary>
		/// Show the dimensions.
		/// </summary>
		private const bool ShowDimensions=false;

		/// <summary>
		/// Show the frame rate.
		/// </summary>
		private const bool ShowFrameRate=false;

		/// <summary>
		/// Star distance.
		/// </summary>
		private const float StarDistance=25000f;

		/// <summary>
		/// Number of stars.
		/// </summary>
		private const int StarCount=5000;

		/// <summary>
		/// Splash screen duration in milliseconds.
		/// </summary>
		protected const int SplashScreenDuration=2000;

		/// <summary>
		/// Splash screen image name.
		/// </summary>
		protected const string SplashScreenImageName="CombatTrainingTitle";

		/// <summary>
		/// Galactica scale.
		/// </summary>
		private static Vector3 GalacticaScale=new Vector3(2*0.4160079f);

		/// <summary>
		/// Viper model scale.
		/// </summary>
		private static Vector3 ViperScale=new Vector3(2*0.007831859f);
		
		/// <summary>
		/// Viper model barycenter offset.
		/// </summary>
		private static Vector3 ViperBarycenterOffset=new Vector3(0, 20, 100);
		
		/// <summary>
		/// Beam stream center offset.
		/// </summary>
		private static Vector3 BeamsPairOffset=new Vector3(0, -2, -22);

		/// <summary>
		/// Beam stream unit scale.
		/// </summary>
		private static Vector3 BeamsPairScale=ViperScale*10;

		/// <summary>
		/// Number of beam pairs.
		/// </summary>
		private static int BeamsPairNumber=4;

		/// <summary>
		/// Time delay between beam pair shoots.
		/// </summary>
		private static TimeSpan BeamsPause=new TimeSpan(0, 0, 0, 0, 70);

		/// <summary>
		/// Beams speed.
		/// </summary>
		private static int BeamsSpeed=5;

		/// <summary>
		/// Light direction.
		/// </summary>
		protected static Vector3 LightDirection=new Vector3(3f, -9f, 1f);

		/// <summary>
		/// Light diffuse color.
		/// </summary>
		protected static Vector3 DiffuseColor=new Vector3(0.05f, 0.05f, 0.05f);

		/// <summary>
		/// Light specular color.
		/// </summary>
		protected static Vector3 SpecularColor=new Vector3(0.2f, 0.2f, 0.2f);

		/// <summary>
		/// The total splash screen steps to load.
		/// </summary>
		protected static int SplashScreenStepCount=9;

		/// <summary>
		/// Progress bar texture name.
		/// </summary>
		protected static string ProgressBarTextureName="CombatTrainingProgressBarTexture";

		/// <summary>
		/// Camera settings expiration types.
		/// </summary>
		enum ExpirationType:int {Distance, Lifetime};

		/// <summary>
		/// Battlestar Galactica components.
		/// </summary>
		private VesselActor galactica;
		
		/// <summary>
		/// Viper components.
		/// </summary>
		private VesselActor viper2;

		/// <summary>
		/// Beam components.
		/// </summary>
		private VesselActor[] beamsPairs=new VesselActor[BeamsPairNumber];

		/// <summary>
		/// Showed beam pairs.
		/// </summary>
		private int beamsActivePairs;

		/// <summary>
		/// Beams last shot time.
		/// </summary>
		private TimeSpan beamsLastShotTime;

		/// <summary>
		/// Current camera configuration expiration.
		/// </summary>
		private ExpirationType cameraSettingExpirationType;

		/// <summary>
		/// Galaxy position.
		/// </summary>
		private Vector3 galaxyPosition=new Vector3(5000, 25000,-20000);
		
		/// <summary>
		/// Galaxy scale value.
		/// </summary>
		private float galaxyScale=300;
		
		/// <summary>
		/// Galaxy rotation.
		/// </summary>
		private Matrix galaxyRotation=Matrix.CreateRotationY(4);

		/// <summary>
		/// Camera configuration expiration time.
		/// </summary>
		private TimeSpan cameraSettingExpirationTime;

		/// <summary>
		/// Last camera random number.
		/// </summary>
		int lastCameraRandomNumber=0;

		/// <summary>
		/// Galaxy image component.
		/// </summary>
		private BackgroundImage galaxy;

		/// <summary>
		/// Stars components.
		/// </summary>
		private Stars stars;
		#endregion
	}

}
