/*
 * Unity entry point that wires up the scene's controllers. Start first records platform, graphics,
 * control, audio and simulation settings and initializes the static helpers. It then launches the
 * controllers through GameCon.Start, selects car 0, and starts the camera, GUI mover and masters,
 * which read that selected car. Update refreshes the pause flag and timing and always updates the
 * cars, runs the simulation subsystems only when not pausing, then updates messages and the fps
 * text. LateUpdate moves the camera afterwards.
 */
using UnityEngine;



namespace TCar
{
	public class GameController : MonoBehaviour 
	{
		
		public CarsControl carsCon;
		public SoundControl audioCon;
		public GuiController guiCon;
		public GuiDialogs guiDial;
		public CrowdControl crowdCon;
		public DecoController decoCon;
		public CameraControl camCon;
		public SceneController sceneCon;
		public ScoringControl scoreCon;
		public SmokesControl smokeCon;
		public CoinMaster coinMaster;
		public GoodMaster goodMaster;
		public SparkMaster sparkMaster;
		public Spawner spawner;
			

		bool started;


		
		void
		Start()
		{
			detectPlatform();
			setGameGraphics();
			setGameControls();
			setGameAudio();
			setSimState();
			
			LayerMasks.init();
			LayerVals.init();
			GuiMessager.init();
			GuiLogger.init();
			Timing.init();
			
			GameCon.Start(audioCon.start, 	"AudioController", 0);
			GameCon.Start(carsCon.start,	"CarsController", 0);
			GameCon.Start(guiCon.start, 	"GuiController", 0);
			GameCon.Start(guiDial.start, 	"GuiDialogs", 0);
			GameCon.Start(crowdCon.start,	"CrowdController", 0);
			GameCon.Start(decoCon.start, 	"DecoController", 0);
			GameCon.Start(sceneCon.start, 	"SceneController", 0);
			GameCon.Start(scoreCon.start, 	"ScoringController", 0);
			GameCon.Start(smokeCon.start, 	"SmokingController", 0);
			
			camCon.init();
			
			// init then take(0) sets the selected car before guiCon.initMover and camCon.start
			// read it.
			CarMaster.selector.init(carsCon, 0);
			CarMaster.selector.take(0);
			
			guiCon.initMover(carsCon);
			camCon.start( CarMaster.getMyCar() );

			// CoinMaster.init relies on CoinMaster.cm, which its Awake has already set.
			coinMaster.init();
			goodMaster.init();
			sparkMaster.init();
			spawner.init();
			
			started = true;
			
			// setGui Initial Controller Mask
			guiCon.changeMask(-1, -1, 1);
			
		}
		
		
		void
		Update () 
		{
			
			//	Pausing Simulation
			
			Sim.pausing = Sim.isPausing();
			
			//	Adjusting Dynamic Timing
			
			Timing.updateFrame();


			//	game management
			
			carsCon.updateFrame();

			// While pausing, cars, scoring, messages and the fps text still update, but crowd,
			// scene, smoke, shells, coins, goods, sparks and spawning halt.
			if ( !Sim.pausing ) {

				crowdCon.updateFrame();
				sceneCon.updateFrame();
				Smokes.updateFrame();
				ShellMaster.updateFrame();
				CarMaster.updateFrame();
				coinMaster.updateFrame();
				goodMaster.updateFrame();
				SparkMaster.updateFrame();
				spawner.updateFrame();

			}
			
				
			
			//	text messaging & logging
			
			Scoring.updateFrame();
			GuiMessager.updateFrame();
			GuiLogger.updateFrame();
			

			
			//	gui textarea
			
			guiCon.frames.updateTextFps();
		
		}
		
		
		
		
		
	
		void
		FixedUpdate()
		{	
			//	Physics Framerate Game Update
			
			if(!started) 
				return;
		}
		
		
		
		
		void
		LateUpdate()
		{
			//	Camera Management
			
			if(!Sim.pausing) {
				// The camera runs after every Update, so it follows positions already moved this
				// frame.
				camCon.updateFrame();
			}
			
		}
		
		
		
		
		
		
		//	Game App Setup
		
		void 
		setGameGraphics()
		{					
			GameSetup.Grafix.shaderLevel 		 = SystemInfo.graphicsShaderLevel;
			// Shadow sprites are used on mobile, in the web player or in the editor.
			GameSetup.Grafix.useShadowSprites 	 = Application.isMobilePlatform | Application.isWebPlayer | Application.isEditor;
			GameSetup.Grafix.useGroundDecoration = true;
		}
		
		
		void
		setGameControls()
		{			
			GameSetup.Controls.touchSupport = Input.touchSupported;
			GameSetup.Controls.fingersUsed  = 1;			
		}
		
		
		void
		setGameAudio()
		{
			GameSetup.Audio.disabled = false;
		}
		
		
		void
		setSimState()
		{
			// The game starts in isHeating, which Sim.onStateStarting turns into isRunning.
			Sim.state = SimState.isHeating;
		}
		
		
		void 
		detectPlatform()
		{
			GameSetup.Basics.platform = Platform.iANDROID;

		}
		
	
	
	}


}
