using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (ThirdPersonCharacter))]
    [RequireComponent(typeof(NavMeshAgent))]
    public class AICharacterControl : MonoBehaviour
    {
        public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public ThirdPersonCharacter character { get; private set; } // the character we are controlling
        public Transform target;                                    // target to aim for

        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

	        // Rotation is left to the character's Move so turning isn't driven by the agent.
	        agent.updateRotation = false;
	        agent.updatePosition = true;
        }


        private void Update()
        {
            // With no target the agent keeps any earlier destination.
            if (target != null)
                agent.SetDestination(target.position);
            
            // While farther than stoppingDistance the agent's desired velocity drives the
            // character; otherwise a zero move stops it.
            if (agent.remainingDistance > agent.stoppingDistance)
                character.Move(agent.desiredVelocity, false, false);
            else
            	character.Move(Vector3.zero, false, false);
        }


        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
