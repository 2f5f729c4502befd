using System.Collections.Generic;

/**
 *represents a system on the star chart and holds the worlds that orginate from it
 **/
namespace BaseClasses
{
    public class BaseStar
    {
        /*
        * the main type of star in the system
        */
        private string type;
        /*
        * the number of planets in a star randomly generated
        */
        private int planetNumber;
        /*
        * planets that reside in the system
        */
        private List<BasePlanet> planets = new List<BasePlanet>();

        public BaseStar()
        {
            // The integer Range overload excludes its upper bound, so a star gets 0 to 4 planets.
            planetNumber = UnityEngine.Random.Range(0, 5);
            generatePlanets();
        }
        /*
        * method to generate the planets in the system
        */
        private void generatePlanets()
        {
            // Zero planets leaves the list empty.
            for (int i = 0; i < planetNumber; i++)
            {
                BasePlanet planet = new BasePlanet();
                planets.Add(planet);
            }

        }
    }
}
