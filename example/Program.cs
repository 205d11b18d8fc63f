/*
 * Builds the scene, then runs each console line until input ends or the game quits.
 */
using System;
using UnityEngine;

Game.Build();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
	Game.Command(line);
