namespace TCar {
// Waits an interval on Timing.ctime: reset starts the wait, timeout tells when it has passed.
[System.Serializable]
public class ActionTimer {

   public float interval;
   public float since;

   public void set(float interval) {
      this.interval = interval;
   }

   public void reset() {
      since = Timing.ctime;
   }

   public bool timeout() {
      return Timing.ctime - since >= interval;
   }
}
}
