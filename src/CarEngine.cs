using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// The motor of a Mini, Van or Bus: E switches the taken car's engine, and the car's looping
	/// motor sound (its AudioSource) plays while the engine runs within hearing.
	/// </summary>
	[Serializable]
	public class CarEngine
	{
		public AudioSource	motor;
		public Sound		soundStart;
		public Sound		soundStop;
		public bool			playing;

		private CarControl	cc;

		public void init(CarControl cc, Sound start, Sound stop)
		{
			this.cc = cc;
			soundStart = start;
			soundStop = stop;
			motor = cc.gob.GetComponent<AudioSource>();
			motor.loop = true;
		}

		public void update(CarActions ca)
		{
			CarDeviceEngine engine = cc.devs.engine;
			if (cc.taken & ca.keyE.down)
			{
				engine.isOn = !engine.isOn;
				Sounds.play(engine.isOn ? soundStart : soundStop, 1f);
				GuiMessager.setText(GTextArea.Header, 1.5f, "Engine " + (engine.isOn ? "On" : "Off"));
			}
			setSounds(cc.devs.sound.isOn);

			// volume follows the hearing level
			motor.volume = GameSetup.Audio.disabled ? 0f : cc.devs.sound.level;
		}

		public void setSounds(bool on)
		{
			bool play = on & cc.devs.engine.isOn;
			if (play != playing)
			{
				playing = play;
				if (play) { motor.Play(); }
				else { motor.Stop(); }
			}
		}
	}
}
