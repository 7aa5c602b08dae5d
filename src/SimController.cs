/*
 * Sim is a static pause and resume state machine; SimController adds no behaviour. The toggle and
 * trigger calls only set the state, and onStateStarting and onStateStopping then carry out the
 * steps. Heating switches to the main camera, hides the planes, sets time scale 1 and becomes
 * running. Cooling1 loads a screenshot, shows the planes, sets time scale 0 and moves to cooling2,
 * which fades out until finished and then becomes paused. init must supply the canvas first.
 */
using UnityEngine;

namespace TCar
{
	public class SimController : MonoBehaviour 
	{
		
	}
	
	
	
	public static class Sim
	{
		public static SimState state;
		
		public static bool pausing;
		public static bool resuming;
		
		
		static GuiCanvas canvas;
		
		public static void
		init(GuiCanvas can)
		{
			canvas = can;		
		}
		
		
		public static void
		onStateStarting()
		{
			
			// Only isHeating is acted on here; every other state leaves this call without effect.
			switch(state) {
				
			case SimState.isHeating: 
			{
				canvas.setMainCam(1);
				canvas.showPlanes(0,0);
				canvas.fadeReset();
				Timing.setTimeScale(1);
				setState( SimState.isRunning );
			}break;

			}

		}
		
		
		
		
		public static void
		onStateStopping()
		{
			
			switch(state) {
				
			case SimState.isCooling1: 
			{
				canvas.setMainCam(0);
				canvas.loadScreenShot();
				canvas.showPlanes(1,1);
				canvas.fadeReset();
				Timing.setTimeScale(0);
				setState( SimState.isCooling2 );	
			}break;
			
			case SimState.isCooling2: 
			{
				canvas.fadeOut();
				// The state stays isCooling2 across calls until the fade completes.
				if(canvas.fadedOut())
				{
					canvas.showPlanes(0,1);
					setState( SimState.isPaused );
				}
			}break;
			
			}
			
		}
		
		
		
		
		
		public static void
		toggleStates()
		{			
			if(isPausing()) {
				setState( SimState.isHeating );
			}
			else {
				setState( SimState.isCooling1 );
			}
			
		}
		


		
		public static void
		triggerStatePause()
		{
			if(!isPausing()) {
				setState( SimState.isCooling1 );				
			}
		}

		
		public static void
		triggerStateResume()
		{
			// Does nothing while heating or running, so a resume already underway is not
			// restarted.
			if(!isResuming()) {
				setState( SimState.isHeating );			
			}
		}

		
		
		
		public static bool
		isPausing()
		{
			// The cooling phases count as pausing, so Update halts the subsystems as soon as a
			// pause begins.
			return ( 
				     state == SimState.isPaused    || 
				     state == SimState.isCooling1  ||
				     state == SimState.isCooling2 
				    );	
		}

		
		public static bool
		isResuming()
		{
			return ( 
				     state == SimState.isHeating ||
				     state == SimState.isRunning
				    );	
		}
		
		
		public static void
		setState(SimState s)
		{
			state = s;
			
			if( s == SimState.isRunning ) {
				GuiMessager.setText(GTextArea.Header, 1.4f, "Sim Running >>");
			}
			
			if( s == SimState.isCooling2) {
				GuiMessager.setText(GTextArea.Header, 1.4f, "Sim Paused ::");
			}
			
		}
		
		
		
		
	}
	
	
	
}
