/*
 * Describes the player's train and flattens it into a string map: money, experience, chosen train,
 * engine, speed, brakes, per-carriage values, congestion, current speed and view. The constructor
 * sets the numbers to -1 and passes an empty carriage list. GetAllParams expands the list into a
 * count plus one numbered key per carriage.
 */
namespace AnalyticsPack
{


    /// <summary>
    /// Параметры игроков
    /// </summary>
    public class EventsTrain : IEngineParams
    {
        public int money;

        public int experience;

        public int train;

        public float engine;

        public float speed;

        /// <summary>
        /// The constructor replaces this initial list with the one it passes to SetAllParams.
        /// </summary>
        public System.Collections.Generic.List<float> carriages = new System.Collections.Generic.List<float>();

        public float brakes;

        public float train_congestion;

        public int current_speed;

        public int current_view;

        public EventsTrain()
        {
            SetAllParams(-1, -1, -1, -1f, -1f, -1f, new System.Collections.Generic.List<float>(), -1f, -1, -1);
        }
        /// <summary>
        /// Parameter order differs from field order, since brakes comes before carriages here. The
        /// list is stored by reference, so later changes the caller makes to it appear in the next
        /// GetAllParams.
        /// </summary>
        public void SetAllParams(
            int money,
            int experience,
            int train,

            float engine,
            float speed,
            float brakes,
            System.Collections.Generic.List<float> carriages,

            float train_congestion,
            int current_speed,
            int current_view)
        {
            this.money = money;
            this.experience = experience;
            this.train = train;
            this.engine = engine;
            this.speed = speed;
            this.brakes = brakes;
            this.carriages = carriages;
            this.train_congestion = train_congestion;
            this.current_speed = current_speed;
            this.current_view = current_view;
        }

        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            parameters.Add("money", money.ToString());
            parameters.Add("experience", experience.ToString());
            parameters.Add("train", train.ToString());
            parameters.Add("engine", engine.ToString("0.00"));
            parameters.Add("speed", speed.ToString("0.00"));
            parameters.Add("brakes", brakes.ToString("0.00"));

            // A null or empty list yields carriage_count "-1" and no carriage keys. For example, a
            // list of 0.5 and 1.25 yields carriage_count "2", carriage1 "0.50" and carriage2
            // "1.25".
            if (carriages != null && carriages.Count > 0)
            {
                parameters.Add("carriage_count", carriages.Count.ToString());
                for (int i = 0; i < carriages.Count; i++)
                {
                    // Keys are numbered from 1, so the element at index i goes under "carriage"
                    // plus i + 1.
                    parameters.Add("carriage" + (i + 1), carriages[i].ToString("0.00"));
                }
            }
            else
            {
                parameters.Add("carriage_count", "-1");
            }

            parameters.Add("train_congestion", train_congestion.ToString("0.00"));
            parameters.Add("current_speed", current_speed.ToString());
            parameters.Add("current_view", current_view.ToString());

            return parameters;
        }

        private void UpdateAllParams()
        {
        }
    }
}
