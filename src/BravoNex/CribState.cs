/*
 * Order states; each value marshals as its zero-based position in declaration order.
 */
namespace BravoNex;

public enum CribState {
    ECS_UNVERIFIED,
    ECS_VALIDATING,
    ECS_HELD,
    ECS_RELEASING,
    ECS_QUEUED,
    ECS_OUTPUTTING,
    ECS_LABHOLD,
    ECS_ERROR,
    ECS_PURGED,
    ECS_CLAIMED,
    ECS_DONE,
    ECS_TRYAGAIN
}
