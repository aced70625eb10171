/*
 * Drives the plug-in through one session. It builds the host and starts a world, which gives the
 * chosen piece its costs and station; the piece is the first argument, else a default. It prints
 * those costs, places a copy and presses its switch, then runs frames until the platform stops.
 * Last, it lands a body on the platform and waits for the platform to stop again.
 */
using System;
using System.Linq;
using Example;
using SimpleElevators.Functions;
using UnityEngine;

string pieceName = args.FirstOrDefault() ?? "BSE_SmallElevator";

Host host = new();
Console.WriteLine($"Plug-in loaded; its config file: {host.Plugin.Config.ConfigFilePath}");
host.StartWorld();

Piece piece = ZNetScene.instance.GetPrefab(pieceName)?.GetComponent<Piece>() ?? throw new ArgumentException($"No piece named {pieceName}");
Console.WriteLine($"{pieceName} costs {string.Join(", ", piece.m_resources.Select(r => $"{r.m_resItem.name} {r.m_amount}{(r.m_recover ? " (recovered)" : "")}"))}");
Console.WriteLine($"Station {piece.m_craftingStation?.name}, category {piece.m_category}");

GameObject placed = host.Place(pieceName);
Elevator elevator = placed.GetComponentInChildren<Elevator>();
Transform platform = elevator.transform;
Console.WriteLine($"Placed; platform at {platform.position}");

ElevatorSwitch elevatorSwitch = placed.GetComponentsInChildren<ElevatorSwitch>().Last();
Console.WriteLine($"Hovering {elevatorSwitch.name}: {elevatorSwitch.GetHoverText()}");
// The shown Interact never reads its user, so null passes; hold must be false, because a held key
// returns false without letting the platform move.
elevatorSwitch.Interact(null!, false, false);
host.RunFrames(() => !elevator.m_canMove);
Console.WriteLine($"Switch used; platform stopped at {platform.position}");

GameObject body = Host.Land(platform);
Console.WriteLine($"Body landed at {body.transform.position}; it rides: {body.transform.parent == platform}");
host.RunFrames(() => !elevator.m_canMove);
Console.WriteLine($"Trigger let it go; platform stopped at {platform.position}, body at {body.transform.position}");
