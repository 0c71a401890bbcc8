/*
 * Checks the road and vehicle rules directly on a Road, without the window. newRoad builds a
 * 200-long road with the chosen lane count, hands it to Vehicle and zeroes the probabilities of
 * lanes 0 to 2 so no car enters unless a test asks for one. put places a car at a lane's X with a
 * speed along Y only, and each test then advances time with moveVehicles and checks positions,
 * states and the cars left.
 */
using System.Drawing;
using Xunit;

/// <summary>
/// Las reglas de la carretera y de los coches sobre las que descansan los trabajos.
/// </summary>
public class RoadTests
{
    /// <summary>
    /// Carretera de 200 m sin entrada de coches nuevos
    /// </summary>
    static Road newRoad(int tracks)
    {
        Ui.useExeFolder();
        Road road = new Road();
        // Vehicle keeps the road at class level, so it is set before any car is built.
        Vehicle.setRoad(road);
        road.create(tracks, 200, 4);
        for (int i = 0; i < 3; i++)
            road[i] = 0;
        return road;
    }

    static Vehicle put(Road road, int track, double y, float speed)
    {
        Vehicle v = new Vehicle();
        v.setPosition(road.TrackToX(track), y);
        v.setVelocity(new PointF(0, speed));
        road.insert(v);
        return v;
    }

    [Fact]
    public void FastCarBrakesBehindASlowOneAndDoesNotHitIt()
    {
        Road road = newRoad(1);
        Vehicle slow = put(road, 0, 100, 20), fast = put(road, 0, 50, 35);
        road.moveVehicles(0.01);
        // After a single 0.01 step the fast car, 50 behind, is expected in state 2.
        Assert.Equal(2, fast.getState());
        while (road.getVehicle(slow.getID()) != null)
        {
            // Each step the fast car must stay behind the slow car's rear, its Y minus its length,
            // until the slow car leaves; state 7 is what the crash test expects of crashed cars.
            Assert.True(fast.getPosition().Y < slow.getPosition().Y - slow.getLength());
            road.moveVehicles(0.01);
        }
        Assert.NotEqual(7, fast.getState());
    }

    [Fact]
    public void OvertakesOnTheLeftAndComesBackRight()
    {
        Road road = newRoad(3);
        Vehicle slow = put(road, 2, 60, 5), fast = put(road, 2, 10, 30);
        bool passedOnLeft = false;
        // Up to 1000 steps of 0.01, ending once the fast car has been ahead of the slow one while
        // in lane 1 and is back on lane 2's X.
        for (int i = 0; i < 1000 && !(passedOnLeft && fast.getPosition().X == road.TrackToX(2)); i++)
        {
            road.moveVehicles(0.01);
            if (fast.track() == 1 && fast.getPosition().Y > slow.getPosition().Y)
                passedOnLeft = true;
        }
        Assert.True(passedOnLeft);
        Assert.Equal(road.TrackToX(2), fast.getPosition().X);
        Assert.True(fast.getPosition().Y > slow.getPosition().Y);
        Assert.NotEqual(7, slow.getState());
    }

    [Fact]
    public void CarsOnOneTexelCrashAndStop()
    {
        Road road = newRoad(3);
        // Cars 2 apart in one lane are already in state 7 on insertion, before any step.
        Vehicle a = put(road, 1, 50, 20), b = put(road, 1, 52, 30);
        Assert.Equal(7, a.getState());
        Assert.Equal(7, b.getState());
        for (int i = 0; i < 600; i++)
            road.moveVehicles(0.01);
        Assert.Equal(7, b.getState());
        Assert.Equal(0, a.getVelocityModule());
        Assert.Equal(0, b.getVelocityModule());
    }

    [Fact]
    public void CarPast200mLeavesAndRaisesOnDeleteCar()
    {
        Road road = newRoad(3);
        // From 195 at speed 30, a 0.2 step gives 195 + 6 = 201, past the 200 end, so the car
        // leaves and is passed to onDeleteCar.
        Vehicle v = put(road, 0, 195, 30), deleted = null;
        road.onDeleteCar += x => deleted = x;
        road.moveVehicles(0.2);
        Assert.Same(v, deleted);
        Assert.Equal(0, road.VehicleCount);
    }

    [Fact]
    public void NewCarsEnterFreeLanesByTheirProbability()
    {
        Road road = newRoad(3);
        road[0] = 1;
        road[2] = 1;
        // A stopped car at Y 4 in lane 2 keeps that lane busy, so only lane 0 gets a new car, ID
        // 1, at Y 4.
        put(road, 2, 4, 0);
        road.moveVehicles(0.25);
        Assert.Equal(2, road.VehicleCount);
        Vehicle v = road.getVehicle(1);
        Assert.Equal(new PointF((float)road.TrackToX(0), 4), v.getPosition());
        Assert.InRange(v.getVelocity().Y, 25, 38);

        // Con cuatro carriles el cuarto también tiene su probabilidad
        Road wide = newRoad(4);
        wide[3] = 1;
        wide.moveVehicles(0.25);
        Assert.Equal((float)wide.TrackToX(3), wide.getVehicle(0).getPosition().X);
    }
}
