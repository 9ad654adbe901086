<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>公交路线</title></head><body>本地测试页：公交路线</body></html>
