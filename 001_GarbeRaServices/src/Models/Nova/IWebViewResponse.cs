namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// A message the program posts to the Nova chat page; Type tells the page which message it is.
/// </summary>
public interface IWebViewResponse
{
    string Type { get; set; }
}
