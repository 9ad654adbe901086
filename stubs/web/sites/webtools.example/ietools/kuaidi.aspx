<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>快递查询</title></head><body>本地测试页：快递查询</body></html>
