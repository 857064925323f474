// Does the OA workflow's part: calls OrderCreator.CreateOrder for one task.
// Usage: dotnet run --project example -- <TaskID> [流程状态]
using System;
using ZTOrderToSAP;

try
{
    OrderCreator.CreateOrder(int.Parse(args[0]), args.Length > 1 ? args[1] : "");
    Console.WriteLine("CreateOrder completed for task " + args[0] + ".");
}
catch (Exception ex)
{
    Console.WriteLine(ex.Message);
    return 1;
}
return 0;
