/*
 * Advances the physics engine by one SimulateStep per rendered frame, but only while the shared
 * table state is Simulation. The step rate therefore follows the frame rate, and in any other
 * state Update does nothing.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class SimulationUpdater : StrangeBehaviour
    {
        #region Bindings

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public StateInTable StateInTable { get; set; }

        #endregion Bindings

        #region Unity routines

        public void Update()
        {
            if (StateInTable.TableState == TableStates.Simulation)
            {
                PhysicsEngine.SimulateStep();
            }
        }

        #endregion
    }
}
