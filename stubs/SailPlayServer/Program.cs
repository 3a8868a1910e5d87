// Stand-in for the SailPlay API server, which can't be reached here: it answers only the login of examples/SailPlayLogin,
// against the one store department given in its settings (SailPlay:StoreDepartmentId, SailPlay:StoreDepartmentKey, SailPlay:PinCode).
using System;
using System.Security.Cryptography;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

var app = WebApplication.Create(args);
var department = app.Configuration.GetSection("SailPlay");

app.MapGet("/api/v2/login/", (HttpRequest request) =>
    request.Query["store_department_id"].ToString() == department["StoreDepartmentId"]
    && request.Query["store_department_key"].ToString() == department["StoreDepartmentKey"]
    && request.Query["pin_code"].ToString() == department["PinCode"]
        ? Results.Json(new { status = "ok", token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant() })
        : Results.Json(new { status = "error", message = "Wrong store department id, key or pin code" }));

app.Run();
