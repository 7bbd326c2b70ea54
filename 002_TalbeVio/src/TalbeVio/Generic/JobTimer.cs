/*
 * Times a job in milliseconds with a Stopwatch. Start resets before starting, so each Start–Stop
 * pair measures one run, and Stop with a non-empty label also calls Write.
 */
namespace TalbeVio.Generic
{
  using System.Diagnostics;
  internal class JobTimer
  {
    private Stopwatch _stopWatch;
    public long TimeTaken
    {
      get { return this._stopWatch.ElapsedMilliseconds; }
    }

    public JobTimer()
    {
      this._stopWatch = new Stopwatch();
    }

    public void Start()
    {
      this._stopWatch.Reset();
      this._stopWatch.Start();
    }

    public void Stop()
    {
      this.Stop(string.Empty);
    }

    public void Stop(string func)
    {
      this._stopWatch.Stop();
      if (!string.IsNullOrEmpty(func))
      {
        this.Write(func);
      }
    }

    public void Write(string timed)
    {
    }
  }
}
