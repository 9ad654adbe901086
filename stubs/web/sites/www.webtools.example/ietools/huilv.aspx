<!-- Stand-in for the web sites the program names; invented test data. -->
<html><head><title>汇率兑换</title></head><body>本地测试页：汇率兑换</body></html>
