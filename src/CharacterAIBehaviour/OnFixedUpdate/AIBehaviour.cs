/*
 * Base class for per-character AI behaviours. The constructor caches the AICharacter, its
 * transform and its GTAThirdPersonCharacter. Subclasses override OnFixedUpdate, and
 * GetRandomWayPoint picks a reachable NavMesh point near the character.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public abstract class AIBehaviour
    {
        protected AICharacter _characterAI;
        protected GTAThirdPersonCharacter _characterController;
        protected Transform _transform;

        public AIBehaviour(AICharacter character)
        {
            _characterAI = character;
            _transform = _characterAI.transform;
            _characterController = _transform.GetComponent<GTAThirdPersonCharacter>();
        }

        public virtual void OnFixedUpdate() { }

        /// <summary>
        /// Samples a random point within radius on the NavMesh. If a path reaches it, returns the
        /// path's last corner, pushed one unit along the edge normal when that corner lies within 2
        /// units of a NavMesh edge. With no path, returns the nearest edge point moved along its
        /// normal. Failing both, logs and returns Vector3.zero.
        /// </summary>
        protected Vector3 GetRandomWayPoint(float radius = 10.0f, int areaMask = 1)
        {
            Vector2 rnd = Random.insideUnitCircle;
            Vector3 randomDirection = new Vector3(rnd.x, 0.0f, rnd.y) * radius;
            randomDirection += _transform.position;
            NavMeshHit hit = new NavMeshHit();
            if (NavMesh.SamplePosition(randomDirection, out hit, radius, areaMask))
            {
                var path = new NavMeshPath();
                if (NavMesh.CalculatePath(_transform.position, hit.position, areaMask, path))
                {
                    // The last corner is where the computed path actually ends, which can fall
                    // short of the sampled point when the path is partial.
                    Vector3 pathPos = path.corners[path.corners.Length - 1];
                    if (NavMesh.FindClosestEdge(pathPos, out hit, areaMask))
                    {
                        if (hit.distance < 2)
                        {
                            return hit.position + hit.normal;
                        }
                    }
                    return pathPos;
                }
                else if (NavMesh.FindClosestEdge(hit.position, out hit, areaMask))
                {
                    return hit.position + hit.normal;
                }
            }
            Debug.Log(_transform.name + ": Cant find Path!");
            return Vector3.zero;
        }
    }
}
