/*
 * Outcomes of allocating a transaction; SuccessfullyAllocated is 0, so it is the default.
 */
namespace WeltaFen.Sage50.Objects {
    public enum TransactionAllocationResultEnum {
        SuccessfullyAllocated,
        NothingToAllocate,
        FailedToAllocate
    }
}
