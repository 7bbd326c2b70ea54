/*
 * Collects EngineInformation messages and a success flag for one computation, and times it. The
 * constructor starts the clock, Start can reset it, and Finish stores the elapsed milliseconds in
 * TimeTaken.
 */
using System;
using System.Collections.Generic;
namespace TalbeVio.Generic.ErrorHandling
{
internal class ComputationalResult
{
private long _start;
private long _timeTaken;
private IList<EngineInformation> _results = new List<EngineInformation>();
public bool Success = true;
public ComputationalResult()
{
Start();
}
public long TimeTaken
{
get
{
return _timeTaken;
}
}
public IList<EngineInformation> Messages
{
get
{
return _results;
}
}
public void Add(string code, string message, EngineInformation.InformationType typeOfInformation)
{
_results.Add(new EngineInformation(code, message, typeOfInformation));
}
public void Add(string message, EngineInformation.InformationType typeOfInformation)
{
Add(string.Empty, message, typeOfInformation);
}
public void Add(EngineInformation obj)
{
_results.Add(obj);
}
public void Start()
{
_start = DateTime.Now.Ticks;
}
public override string ToString()
{
string temp = string.Empty;
foreach (EngineInformation message in Messages)
{
temp += message + ".  ";
}
return temp;
}
public void Finish()
{
// Subtracting the start ticks from the current time leaves a DateTime whose time of day is the
// elapsed time. For example, 1 min 2.5 s gives (62 × 1000) + 500 = 62500 ms. Whole days are not
// counted.
var timeTaken = DateTime.Now.Subtract(new TimeSpan(_start));
_timeTaken =
(((timeTaken.Hour*60*60) + (timeTaken.Minute*60) + timeTaken.Second)*1000) + timeTaken.Millisecond;
}
}
}
