namespace Quaberia.SAAS.Mintsoft.API.Model;

/// <summary>
/// The query parameters of a paged list: the number of records a page holds and the page number,
/// counted from 1.
/// </summary>
public abstract class BaseMintsoftPagination
{
    public int Limit { get; set; }
    public int PageNo { get; set; }
}
