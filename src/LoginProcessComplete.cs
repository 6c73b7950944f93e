using System;

public delegate void LoginProcessComplete(bool isSuccess, Action onComplete);
