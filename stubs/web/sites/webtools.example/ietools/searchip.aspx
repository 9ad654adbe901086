<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>IP查询</title></head><body>本地测试页：IP查询</body></html>
