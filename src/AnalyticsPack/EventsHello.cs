/*
 * Collects starting money and four ability values for the first-launch event and flattens them
 * into a string map. The constructor sets all five to -1 through SetAllParams. GetAllParams writes
 * each value as a plain integer under a key equal to its field name, so unset values report as
 * "-1".
 */
namespace AnalyticsPack
{


    /// <summary>
    /// первый раз запустившийся
    /// </summary>
    public class EventsHello : IEngineParams
    {
        /// <summary>
        /// Деньги
        /// </summary>
        public int money;

        /// <summary>
        /// двойная скорость
        /// </summary>
        public int double_speed;

        /// <summary>
        /// Невидимость
        /// </summary>
        public int invisibility;

        /// <summary>
        /// тихие шаги
        /// </summary>
        public int silent_steps;

        /// <summary>
        /// соседи не видят
        /// </summary>
        public int ignore_neighbor;

        public EventsHello()
        {
            // Every field starts at -1, so a value the caller never supplies appears as "-1" in
            // the output instead of reading as 0.
            SetAllParams(-1, -1, -1, -1, -1);
        }

        /// <summary>
        /// All arguments are positional ints, so a swapped pair compiles and lands under the wrong
        /// key.
        /// </summary>
        public void SetAllParams(
            int money,
            int double_speed,
            int invisibility,
            int silent_steps,
            int ignore_neighbor)
        {
            this.money = money;
            this.double_speed = double_speed;
            this.invisibility = invisibility;
            this.silent_steps = silent_steps;
            this.ignore_neighbor = ignore_neighbor;
        }

        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            // The hook is empty, so the map reflects exactly what was last set.
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            parameters.Add("money", money.ToString());
            parameters.Add("double_speed", double_speed.ToString());
            parameters.Add("invisibility", invisibility.ToString());
            parameters.Add("silent_steps", silent_steps.ToString());
            parameters.Add("ignore_neighbor", ignore_neighbor.ToString());

            return parameters;
        }

        private void UpdateAllParams()
        {
        }
    }
}
