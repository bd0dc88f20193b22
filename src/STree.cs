/*
 * Obstacle type that adds no members of its own.
 */
using UnityEngine;

public class STree : SObstacle {


}
