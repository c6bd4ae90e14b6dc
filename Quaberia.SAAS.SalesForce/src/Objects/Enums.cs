namespace Quaberia.SAAS.SalesForce.Objects
{
    /// <summary>
    /// The Salesforce environment signed in to: live (login.salesforce.com) or sandbox (test.salesforce.com).
    /// </summary>
    public enum EnvironmentEnum
    {
        Live,
        Sandbox
    }

    /// <summary>
    /// The content type of bulk job data; the name is written into the job as it stands.
    /// </summary>
    public enum ContentTypeEnum
    {
        XML,
        CSV
    }

    /// <summary>
    /// The operation of a bulk job; the name is written into the job as it stands.
    /// </summary>
    public enum OperationTypeEnum
    {
        insert,
        update,
        upsert,
        delete
    }

    /// <summary>
    /// The concurrency mode of a bulk job; the name is written into the job as it stands.
    /// </summary>
    public enum ConcurrencyModeEnum
    {
        Parallel,
        Serial
    }

    /// <summary>
    /// What a complex object upload does with a record.
    /// </summary>
    public enum ComplexUploadOperationTypeEnum
    {
        Insert,
        Update,
        Upsert
    }

    /// <summary>
    /// What a complex object upload (version 2) does with a record or a field.
    /// </summary>
    public enum ComplexUploadOperationEnum
    {
        Insert,
        Update,
        Upsert
    }

    /// <summary>
    /// How a picklist value given is matched against the picklist: by its API name, its label, or one then the other.
    /// </summary>
    public enum PicklistValueMatchingEnum
    {
        ApiName,
        Value,
        ApiNameThenValue,
        ValueThenApiName
    }

    /// <summary>
    /// The comparison of a lookup's where field.
    /// </summary>
    public enum ComparisonEnum
    {
        Equals,
        GreaterThan,
        GreaterThanOrEquals,
        LessThan,
        LessThanOrEquals,
        Like
    }

    /// <summary>
    /// Which end of a value too long for its field is cut off.
    /// </summary>
    public enum TruncationEnum
    {
        None,
        Left,
        Right
    }

    /// <summary>
    /// Which of the records a lookup finds is taken.
    /// </summary>
    public enum MatchTypeEnum
    {
        Single,
        First,
        Last,
        Index
    }

    /// <summary>
    /// ContentVersion.PublishStatus: U (upload interrupted), P (public), R (personal library).
    /// </summary>
    public enum PublishStatusEnum
    {
        U,
        P,
        R
    }

    /// <summary>
    /// ContentDocumentLink.ShareType: V (viewer), C (collaborator), I (inferred).
    /// </summary>
    public enum ShareTypeEnum
    {
        V,
        C,
        I
    }

    /// <summary>
    /// ContentDocumentLink.Visibility.
    /// </summary>
    public enum VisibilityEnum
    {
        AllUsers,
        InternalUsers,
        SharedUsers
    }
}
