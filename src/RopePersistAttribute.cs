using UnityEngine;

//a link for users to optionally mark a prefab, game object or
//script as a type who's ropes should be persisted throughout
//the entire game.
//This tag requires the rope system to be found in the scene at
//start up
//
public class RopePersistAttribute : System.Attribute
{
}
