using UnityEngine;

/// <summary>
/// Knocks the hero back along its road, Hero.backDistance over Hero.backTime, no further than the
/// road's start.
/// </summary>
public static class MoveBackProcessor
{
    public static void DoBack()
    {
        Hero hero = Hero.Find();
        float speed = hero.backDistance / hero.backTime;
        Timer timer = Timer.Create(hero.backTime);
        timer.OnTick += (t, dt) =>
        {
            // While running, the run's own advance is taken back too; the idle after a revive does not advance.
            bool running = Movement.canMove && hero.alive && !(Finder.Find<HeroStateController>().activeState is HeroIdleState);
            float back = (speed + (running ? hero.movementState.speed : 0)) * dt;
            hero.movementState.distance = Mathf.Max(0, hero.movementState.distance - back);
        };
        timer.onTimeUp += t => t.Remove();
    }
}
