/*
 * Declares three string-returning lookups: a key with a parameter list, a single message, and a
 * key alone.
 */
using GarbeRa.Services.Core;

namespace GarbeRa.Services;

public interface ILanguageService : IBaseService
{
    string GetMessage(string key, List<string> p);

    string GetMessage(string message);

    string GetMessageMutiLanguage(string key);
}
