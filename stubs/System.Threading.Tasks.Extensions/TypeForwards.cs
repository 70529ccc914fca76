// Stand-in for the assembly System.Threading.Tasks.Extensions 4.2.4.0 of the NuGet package
// System.Threading.Tasks.Extensions, for running under Mono only. The package's net461 build
// carries its own ValueTask; Mono's mscorlib has ValueTask too, and Mono's System.Data returns
// that one, so EF Core 3.1 fails on every async transaction ("Expression of type ValueTask`1
// cannot be used for return type ValueTask`1") and MigrateAsync/SaveChangesAsync throw. This
// facade has the package's name, version and public key and forwards every type to netstandard,
// which Mono forwards to its mscorlib, so there is one ValueTask. It must replace the package's
// DLL in the output folder of programs run under Mono.
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("4.2.4.0")]
[assembly: TypeForwardedTo(typeof(System.Threading.Tasks.ValueTask))]
[assembly: TypeForwardedTo(typeof(System.Threading.Tasks.ValueTask<>))]
[assembly: TypeForwardedTo(typeof(System.Threading.Tasks.Sources.ValueTaskSourceOnCompletedFlags))]
[assembly: TypeForwardedTo(typeof(System.Threading.Tasks.Sources.ValueTaskSourceStatus))]
[assembly: TypeForwardedTo(typeof(System.Threading.Tasks.Sources.IValueTaskSource))]
[assembly: TypeForwardedTo(typeof(System.Threading.Tasks.Sources.IValueTaskSource<>))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.AsyncMethodBuilderAttribute))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.AsyncValueTaskMethodBuilder))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.AsyncValueTaskMethodBuilder<>))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.ConfiguredValueTaskAwaitable))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.ConfiguredValueTaskAwaitable<>))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.ValueTaskAwaiter))]
[assembly: TypeForwardedTo(typeof(System.Runtime.CompilerServices.ValueTaskAwaiter<>))]
