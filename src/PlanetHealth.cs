using UnityEngine;

public class PlanetHealth : MonoBehaviour
{
    public int startingHealth = 100;                            // The amount of health the enemy starts the game with.
    public int currentHealth;                                   // The current health the enemy has.
    public AudioClip deathClip;                                 // The sound to play when the enemy dies.

    public bool isDead { get; private set; }

    private SphereCollider sphereCollider;

    private Animator anim;
    private ParticleSystem hitParticles;

    void Awake()
    {
        anim = GetComponent<Animator>();
        hitParticles = transform.Find("HitParticle").GetComponent<ParticleSystem>();
        currentHealth = startingHealth;
        sphereCollider = GetComponent<SphereCollider>();
    }

    /// <summary>
    /// How much health will be lost after each damage.
    /// </summary>
    /// <param name="amount">Amount.</param>
    /// <param name="hitPoint">The position of the hit point.</param>
    public int TakeDamage(int amount, Vector3 hitPoint)
    {
        // Damage after death changes nothing and returns 0.
        if (isDead) return 0;
        
        currentHealth -= amount;

        hitParticles.transform.position = hitPoint;
        hitParticles.Play();

        if (currentHealth <= 0)
        {
            Death();
        }

        // Returns the health left, or 0 once the planet has died, even if the total went negative.
        return isDead ? 0 : currentHealth;
    }

    void Death()
    {
        isDead = true;
        anim.SetTrigger("Dead");
        // Sends "OnDead" to components on this object; SinglePlanet then shows the reward.
        gameObject.SendMessage("OnDead");
        // Turns off the collider so shots and the player pass through the wreck.
        sphereCollider.enabled = false;
    }

    public void ResetHealth(int health)
    {
        // Sets both the starting and current health, since health varies from planet to planet.
        currentHealth = startingHealth = health;
        isDead = false;
        sphereCollider.enabled = true;
    }
}
