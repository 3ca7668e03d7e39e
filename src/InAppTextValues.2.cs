public delegate void InAppBoughtFunction();
