// The engine's part: builds the scene, then runs its frames in real time, about 60 a second, while
// it takes the commands typed on standard input, one a line, each on the next frame:
// tap NAME, back, wait SECONDS, show, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

const float step = 1f / 60;
var commands = new BlockingCollection<string>();
new Thread(() => {
	for(string line; (line = Console.ReadLine()) != null;){
		commands.Add(line);
	}
	commands.CompleteAdding();
}) { IsBackground = true }.Start();

var scene = new Scene();
var clock = Stopwatch.StartNew();
double waitUntil = 0;
for(long frame = 1; !commands.IsCompleted || clock.Elapsed.TotalSeconds < waitUntil; frame++){
	scene.Frame(step);
	if(clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out var command)){
		var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch(words.Length > 0 ? words[0] : ""){
		case "tap":
			if(!scene.Tap(argument)){
				Console.WriteLine("There is no " + argument + " up to tap.");
			}
			break;
		case "back":
			scene.Back();
			break;
		case "wait" when double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
			waitUntil = clock.Elapsed.TotalSeconds + seconds;
			break;
		case "show":
			Console.Write(scene.Show());
			break;
		case "quit":
			return;
		case "":
			break;
		default:
			Console.WriteLine("Commands: tap NAME, back, wait SECONDS, show, quit.");
			break;
		}
	}
	var ahead = frame * step - clock.Elapsed.TotalSeconds;
	if(ahead > 0){
		Thread.Sleep(TimeSpan.FromSeconds(ahead));
	}
}
