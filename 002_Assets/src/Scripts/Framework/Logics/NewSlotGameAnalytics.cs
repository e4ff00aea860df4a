// Stands in for the NewSlotGameAnalytics analytics namespace: the files only import it, so it holds nothing and records nothing.
namespace NewSlotGameAnalytics
{
}
