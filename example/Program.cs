// Does Unity's part: loads the scene, then passes on each typed line as the player's action.
var scene = new Scene();
string line;
while ((line = System.Console.ReadLine()) != null)
	scene.Do(line);
