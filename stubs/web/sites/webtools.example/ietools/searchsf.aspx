<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>身份证查询</title></head><body>本地测试页：身份证查询</body></html>
